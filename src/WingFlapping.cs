/*
 * Flaps this wing's local Z while its renderer is visible, using the curve value times angle
 * around the start angle. isVisible is public, and TargetLock reads it to decide whether to keep
 * spinning.
 */
using UnityEngine;
using System.Collections;

public class WingFlapping : MonoBehaviour 
{
	public AnimationCurve _animationCurve;
	public float angle;
	public float speed;
	public bool isVisible;
	private Transform _transform;
	private float _startAngle;

	void Awake ()
	{
		_transform 						= transform;
		_startAngle						= _transform.localEulerAngles.z;
	}

	void OnBecameVisible ()
	{
		isVisible 						= true;
		StartCoroutine("Flapping");
	}

	void OnBecameInvisible ()
	{
		isVisible 						= false;
		StopCoroutine("Flapping");
	}

	IEnumerator Flapping ()
	{
		float _currentAngle				= angle;
		Vector3 _currentEulerAngle		= _transform.localEulerAngles;

		while(isVisible)
		{
			// There is no offset term, so wings with equal speed flap in phase, driven by
			// Time.time.
			_currentAngle 				= _animationCurve.Evaluate(Time.time * speed) * angle + _startAngle;
			_currentEulerAngle.z		= _currentAngle;
			_transform.localEulerAngles	= _currentEulerAngle;
			yield return null;
		}
	}
}
