/*
 * Base of the smooth mesh turns: ProcessRotation turns _meshTransform by angle * direction
 * degrees around the world Y axis over duration seconds, after delay seconds. The turn is set
 * in world space, so a parent that snaps to its new facing meanwhile does not add to it.
 */
using UnityEngine;
using System.Collections;

public class SmoothMeshRotate : MonoBehaviour
{
	protected Transform _meshTransform;

	protected IEnumerator ProcessRotation(float angle, int direction, float duration, float delay)
	{
		if(delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}

		Vector3 _startEuler 	= _meshTransform.eulerAngles;
		float _t 				= 0f;
		while(_t < 1f)
		{
			_t 					= Mathf.Min(1f, _t + Time.deltaTime / duration);
			_meshTransform.eulerAngles = new Vector3(_startEuler.x, _startEuler.y + Mathf.SmoothStep(0f, angle * direction, _t), _startEuler.z);
			yield return null;
		}
	}
}
