/*
 * Swings jawMain open around Z toward 36 degrees and then back to its rest rotation each time
 * Boss_2_InstantiateProjectileTrigger raises OnInstantiateProjectile. OpenJaw hands over to
 * CloseJaw through _isClosing, and a new event clears that flag, which ends a running CloseJaw on
 * its next frame. Reset stops both coroutines and sets the jaw back to the rotation saved in
 * Awake.
 */
using UnityEngine;
using System.Collections;

public class Boss_2_JawAnimation : MonoBehaviour {


	public Transform jawMain;

	private Vector3 _jawStartRotation;

	private bool _isClosing = false;
	
	private float _targetAngle = 36f;

	private float _jawAnimateThreshold = 35f;
	
	private void Awake () {
		_jawStartRotation = jawMain.localEulerAngles;
	}
	private void OnEnable() {
		Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile += InstantiateProjectile;

		GameManager.OnResetCharacter += Reset;
	}
	
	private void OnDisable() {
		Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile -= InstantiateProjectile;

		GameManager.OnResetCharacter -= Reset;
	}

	private void InstantiateProjectile () {
		_isClosing = false;
		StartCoroutine ("OpenJaw");
	}

	private IEnumerator OpenJaw() {
		
		// At 200 degrees per second, opening 36 degrees takes about 0.18 s. Because the threshold
		// of 35 sits below the target of 36, the loop ends even if the angle read back falls
		// slightly short of 36.
		while (jawMain.localEulerAngles.z < _jawAnimateThreshold && !_isClosing) {

			jawMain.localRotation = Quaternion.RotateTowards (Quaternion.Euler(0,0,jawMain.localEulerAngles.z), Quaternion.Euler (0, 0,_targetAngle), Time.deltaTime * 200f);
			yield return null;
		}

		_isClosing = true;
		StartCoroutine ("CloseJaw");
	}
	
	private IEnumerator CloseJaw() {	
		
		while (jawMain.localEulerAngles.z > _jawStartRotation.z && _isClosing) {

			// At 60 degrees per second a full close takes about 0.6 s. Only Z is rebuilt here, so
			// any X or Y in the rest rotation is dropped while the jaw moves and comes back only
			// through Reset.
			jawMain.localRotation = Quaternion.RotateTowards (Quaternion.Euler(0, 0, jawMain.localEulerAngles.z), Quaternion.Euler (0, 0, _jawStartRotation.z), Time.deltaTime * 60f);
			yield return null;
		}

		_isClosing = false;
	}

	private void Reset() {
		
		StopCoroutine ("OpenJaw");
		StopCoroutine ("CloseJaw");
		
		jawMain.localEulerAngles = _jawStartRotation;
	}
}
