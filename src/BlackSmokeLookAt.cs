/*
 * Turns this transform to face the player every frame while the child BlackSmokeRightEyeOnVisible
 * reports its renderer visible to a camera, and stops when it reports invisible. OnEnable
 * subscribes through _rightEye, so _rightEye must already be set by Awake.
 */
using UnityEngine;
using System.Collections;

public class BlackSmokeLookAt : MonoBehaviour {

	private Transform _player;
	private Transform _movingTransform;

	private BlackSmokeRightEyeOnVisible _rightEye;

	private bool _isVisible;

	private void Awake () {

		_rightEye = GetComponentInChildren<BlackSmokeRightEyeOnVisible> ();

	}

	private void Start () {
		_movingTransform = transform;
		_player = GameObject.FindGameObjectWithTag ("Player").transform;

	}

	private void OnEnable() {

		_rightEye.EyeIsVisible += LookAt;
	}

	private void OnDisable() {

		_rightEye.EyeIsVisible -= LookAt;
	}

	private void LookAt(bool state)
	{
		_isVisible = state;

		if (_isVisible) {			
			// The coroutine is started by its string name so that the StopCoroutine call with the
			// same name can stop it. The loop also ends by itself once _isVisible is false.
			StartCoroutine ("LookAtCoroutine");
		}else {

			StopCoroutine("LookAtCoroutine");
		}
	}

	private IEnumerator LookAtCoroutine()
	{

		while(_isVisible)
		{			
			_movingTransform.LookAt(_player);

			yield return null;
		}

	}

}
