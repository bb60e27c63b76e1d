/*
 * Swings this transform's local Z while its renderer is visible. The angle is the curve sampled at
 * (Time.time + offset) * speed, times angle, plus the start angle. E.g. curve 1, angle 20 and
 * start 10 give 30 degrees. Different offset values let several legs share one curve but move out
 * of phase.
 */
using UnityEngine;
using System.Collections;

public class SpiderLegs : MonoBehaviour 
{
	public AnimationCurve _animationCurve;
	public float angle;
	public float speed;
	public float offset;
	private bool _isVisible;
	private Transform _transform;
	private float _startAngle;

	void Awake ()
	{
		_transform 						= transform;
		_startAngle						= _transform.localEulerAngles.z;
	}

	void OnBecameVisible ()
	{
		_isVisible 						= true;
		StartCoroutine("Flapping");
	}

	void OnBecameInvisible ()
	{
		_isVisible 						= false;
		StopCoroutine("Flapping");
	}

	IEnumerator Flapping ()
	{
		float _currentAngle				= angle;
		Vector3 _currentEulerAngle		= _transform.localEulerAngles;

		while(_isVisible)
		{
			_currentAngle 				= _animationCurve.Evaluate((Time.time + offset) * speed) * angle + _startAngle;
			_currentEulerAngle.z		= _currentAngle;
			_transform.localEulerAngles	= _currentEulerAngle;
			yield return null;
		}
	}
}
