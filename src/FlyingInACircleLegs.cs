/*
 * Animates a _TailTransform sibling while this renderer is visible. Its root spins about X at 100
 * degrees per second. Each child tail, in name order, swings its local Z by the curve value times
 * 18 degrees around its own starting angle. Both coroutines start on becoming visible and stop on
 * becoming invisible, and a GameManager reset stops them and restarts them if still visible.
 */
using UnityEngine;
using System.Collections;

public class FlyingInACircleLegs : MonoBehaviour 
{
	public AnimationCurve animationCurve;
	private bool _isVisible;
	private Transform _tailsRootTransform;
	private float _rootTurnSpeed 		= 100f;
	private Transform[] _tailTransform;
	private float _tailAnimationSpeed 	= 1.0f;
	private float _tailAngle 			= 18.0f;
	private float[] _startAngle;

	void Awake ()
	{
		_tailsRootTransform 			= transform.parent.FindChild("_TailTransform");
		_tailTransform					= _tailsRootTransform.GetChildsByName();
		_startAngle						= new float[_tailTransform.Length];
		for(int i = 0; i < _tailTransform.Length ; i++)
		{
			// Start angles are stored once, so the swing is always measured from the authored
			// pose.
			_startAngle[i]				= _tailTransform[i].localEulerAngles.z;
		}
	}

	void OnEnable()
	{
		GameManager.OnResetCharacter 	+= Reset;
	}

	void OnDisable()
	{
		GameManager.OnResetCharacter	-= Reset;
	}

	void OnBecameVisible ()
	{
		_isVisible 						= true;
		StartCoroutine("TurnMasterRoot");
		StartCoroutine("AnimateTails");
	}

	void OnBecameInvisible ()
	{
		_isVisible 						= false;
		StopCoroutine("TurnMasterRoot");
		StopCoroutine("AnimateTails");
	}

	IEnumerator TurnMasterRoot ()
	{
		while(_isVisible)
		{
			_tailsRootTransform.Rotate(Vector3.right * Time.deltaTime * _rootTurnSpeed);
			yield return null;
		}
	}

	IEnumerator AnimateTails ()
	{
		float _currentAngle 		= 0.0f;
		Vector3[] _currentEulerAngle	= new Vector3[_tailTransform.Length];
		for(int i = 0; i < _tailTransform.Length; i++)
		{
			// The X and Y of each tail are copied once, and only Z is overwritten each frame.
			_currentEulerAngle[i] 	= _tailTransform[i].localEulerAngles;
		}
		while(_isVisible)
		{
			for(int i = 0; i < _tailTransform.Length ; i++)
			{
				// All tails sample the same Time.time, so they swing in phase; e.g. a curve value
				// of 0.5 gives the start angle plus 9 degrees.
				_currentAngle 			= animationCurve.Evaluate(Time.time * _tailAnimationSpeed) * _tailAngle + _startAngle[i];
				_currentEulerAngle[i].z	= _currentAngle;
				_tailTransform[i].localEulerAngles = _currentEulerAngle[i];
			}
			yield return null;
		}
	}

	void Reset ()
	{
		StopCoroutine("TurnMasterRoot");
		StopCoroutine("AnimateTails");
		if(_isVisible)
		{
			// Going through OnBecameVisible sets the flag again and starts both coroutines fresh.
			OnBecameVisible();
		}
	}
}
