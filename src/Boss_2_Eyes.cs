/*
 * Makes leftEyeTransform face the player every frame while the boss body is visible, driven by
 * Boss_2_BodyVisible's static event. It can optionally cap the eye's local X rotation.
 */
using UnityEngine;
using System.Collections;

public class Boss_2_Eyes : MonoBehaviour {

	public Transform leftEyeTransform;
	public bool useConstraint = false;

	private Transform _player;

	private bool _isVisible;

	private float max_X_Angle = 30f;

	private Vector3 _tmpVector = Vector3.zero;
	
	private void OnEnable() {
		
		Boss_2_BodyVisible.OnBossBodyIsVisible += BodyIsVisible;
	}

	private void OnDisable() {

		Boss_2_BodyVisible.OnBossBodyIsVisible -= BodyIsVisible;
	}

	private void Start () {
		_player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	private void BodyIsVisible(bool state)
	{
		_isVisible = state;
		
		if (_isVisible) {			
			StartCoroutine ("LookAtPlayer");
		}else {
		
			StopCoroutine("LookAtPlayer");
		}
	}

	private IEnumerator LookAtPlayer()
	{

		while (_isVisible) {			
			leftEyeTransform.LookAt (_player);

			if(useConstraint)
			{
				// Unity reports euler angles in the range 0 to 360, so only angles below 180 are
				// clamped to max_X_Angle. For example, 50 becomes 30, while 340 (a tilt of -20) is
				// left as it is.
				_tmpVector = leftEyeTransform.localEulerAngles;

				if(180f - _tmpVector.x > 0)
				{
					_tmpVector.x = Mathf.Min(_tmpVector.x, max_X_Angle);

					leftEyeTransform.localEulerAngles = _tmpVector;
				}
			}

			yield return null;
		}

	}
}
