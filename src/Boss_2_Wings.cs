/*
 * Flaps this wing around local Z while the boss body is visible, following Boss_2_BodyVisible's
 * static event. On GameManager.OnResetCharacter it puts the wing back at the rotation saved in
 * Awake.
 */
using UnityEngine;
using System.Collections;

public class Boss_2_Wings : MonoBehaviour {

	public AnimationCurve _animationCurve;

	private Vector3 _wingStartRotation;
	private Transform _transform;

	private bool _isVisible;

	public float _angle;
	private float _speed = 5f;
	
	private void Awake () {
		_transform = transform;
		_wingStartRotation = _transform.localEulerAngles;
	}

	private void OnEnable() {		

		Boss_2_BodyVisible.OnBossBodyIsVisible += BodyIsVisible;

		GameManager.OnResetCharacter += Reset;
	}
	
	private void OnDisable() {

		Boss_2_BodyVisible.OnBossBodyIsVisible -= BodyIsVisible;

		GameManager.OnResetCharacter -= Reset;
	}

	private void Reset() {
		_transform.localEulerAngles = _wingStartRotation;
	}

	private void BodyIsVisible(bool state)
	{
		_isVisible = state;
		if (_isVisible) {
			StartCoroutine ("Flapping");
		} else {
			StopCoroutine ("Flapping");
		}
	}

	private IEnumerator Flapping () {
		
		float _currentAngle = _angle;
		
		Vector3 _currentEulerAngle = _transform.localEulerAngles;
		
		while (_isVisible) {

			// The curve is sampled at Time.time * 5, so a curve keyed over 0 to 1 covers one pass
			// in 0.2 s. Its value scales _angle and is added to the rest Z: a value of 0.5 with
			// _angle 40 and rest Z 10 gives 30 degrees. X and Y stay as they were when the
			// coroutine started.
			_currentAngle = _animationCurve.Evaluate(Time.time * _speed) * _angle + _wingStartRotation.z;
			_currentEulerAngle.z = _currentAngle;
		
			_transform.localEulerAngles = _currentEulerAngle;
			
			yield return null;
		}
		
		
	}
}
