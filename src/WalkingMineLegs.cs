/*
 * Animates a leg's local Y and Z angles from two curves while its renderer is visible and the
 * player is not dead. Y swings around its start angle, while Z is shifted down by angleZ. Player
 * death stops the coroutine, and a GameManager reset clears the dead flag and restarts the
 * coroutine if the leg is visible.
 */
using UnityEngine;
using System.Collections;

public class WalkingMineLegs : MonoBehaviour 
{
	public AnimationCurve _animationCurveY;
	public AnimationCurve _animationCurveZ;
	public float angleY;
	public float angleZ;
	public float speed;
	public float offset;
	private bool _isVisible;
	private bool _isDead;
	private Transform _transform;
	private float _startAngleY;
	private float _startAngleZ;

	void Awake ()
	{
		_transform 						= transform;
		_startAngleY					= _transform.localEulerAngles.y;
		_startAngleZ					= _transform.localEulerAngles.z;
	}

	void OnEnable()
	{
		DeathTrigger.OnPlayerIsDead 	+= Dead;
		GameManager.OnResetCharacter 	+= Reset;
	}

	void OnDisable()
	{
		DeathTrigger.OnPlayerIsDead		-= Dead;
		GameManager.OnResetCharacter	-= Reset;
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
		float _currentAngleY			= angleY;
		float _currentAngleZ			= angleZ;
		Vector3 _currentEulerAngle		= _transform.localEulerAngles;

		while(_isVisible && !_isDead)
		{
			// Both curves use the same (Time.time + offset) * speed sample, so Y and Z stay in
			// step.
			_currentAngleY 				= _animationCurveY.Evaluate((Time.time + offset) * speed) * angleY + _startAngleY;
			// E.g. start Z 30 and angleZ 10: a curve value of 0 gives 20 and a value of 1 gives
			// exactly 30.
			_currentAngleZ				= _animationCurveZ.Evaluate((Time.time + offset) * speed) * angleZ + (_startAngleZ - angleZ);
			_currentEulerAngle.y		= _currentAngleY;
			_currentEulerAngle.z		= _currentAngleZ;
			_transform.localEulerAngles	= _currentEulerAngle;
			yield return null;
		}
	}

	void Dead ()
	{
		_isDead 						= true;
		StopCoroutine("Flapping");
	}

	void Reset ()
	{
		_isDead 						= false;
		StopCoroutine("Flapping");
		// Visibility is kept through death, so a reset restarts the animation only if the leg is
		// on screen.
		if(_isVisible)
		{
			StartCoroutine("Flapping");
		}
	}
}
