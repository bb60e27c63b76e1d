/*
 * Squash and stretch of this object's scale when its pad throws the player: a damped wobble
 * that squashes first and ends at the start scale.
 */
using UnityEngine;
using System.Collections;

public class MushroomAnimation : MonoBehaviour
{
	private Vector3 _startScale;
	private float _duration 	= 0.5f;
	private float _amount 		= 0.3f;

	void Awake ()
	{
		_startScale 			= transform.localScale;
	}

	public void PlayMushroomAnimation ()
	{
		StopCoroutine("Squash");
		StartCoroutine("Squash");
	}

	IEnumerator Squash ()
	{
		float _t 				= 0f;
		while(_t < 1f)
		{
			_t 					= Mathf.Min(1f, _t + Time.deltaTime / _duration);
			float _s 			= Mathf.Sin(_t * Mathf.PI * 3f) * (1f - _t) * _amount;
			transform.localScale = new Vector3(_startScale.x * (1f + _s), _startScale.y * (1f - _s), _startScale.z * (1f + _s));
			yield return null;
		}
	}
}
