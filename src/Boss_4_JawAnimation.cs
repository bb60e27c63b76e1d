/*
 * Opens jawMain around local X toward 15 degrees and closes it back to its rest rotation each time
 * Boss_4_OpenJawEvent raises OnInstantiateBossProjectile, playing bossShooting at the same moment.
 * _isClosing links the two loops, and a new event clears it, which ends a close in progress. Reset
 * calls StopCoroutine for both and restores the rotation saved in Awake.
 */
using UnityEngine;
using System.Collections;

public class Boss_4_JawAnimation : MonoBehaviour {

	public Transform jawMain;
	public AudioClip bossShooting;

	private Vector3 _jawStartRotation;

	private bool _isClosing = false;
	
	private float _targetAngle = 15f;
	
	private float _jawAnimateThreshold = 14f;

	private void Awake () {

		_jawStartRotation = jawMain.localEulerAngles;
	}
	
	private void OnEnable() {

		Boss_4_OpenJawEvent.OnInstantiateBossProjectile += InstantiateProjectile;

		GameManager.OnResetCharacter += Reset;
	}
	
	private void OnDisable() {

		Boss_4_OpenJawEvent.OnInstantiateBossProjectile -= InstantiateProjectile;

		GameManager.OnResetCharacter -= Reset;
	}

	private void InstantiateProjectile () {
		
		_isClosing = false;
		
		AudioManager.Instance.PlaySFX (bossShooting, SoundType.SFX, 1f, 1f, true);
		
		StartCoroutine ("OpenJaw");
	}
	
	private IEnumerator OpenJaw() {
		
		// The threshold sits a degree under the 15-degree target, so the loop ends even when the X
		// angle read back stays a rounding short of 15. At 100 degrees per second the swing takes
		// about 0.15 s.
		while (jawMain.localEulerAngles.x < _jawAnimateThreshold && !_isClosing) {
			
			jawMain.localRotation = Quaternion.RotateTowards (Quaternion.Euler(jawMain.localEulerAngles.x, 0, 0), Quaternion.Euler (_targetAngle, 0, 0), Time.deltaTime * 100f);

			yield return null;
		}
		
		_isClosing = true;
		
		StartCoroutine (CloseJaw ());
	}
	
	private IEnumerator CloseJaw() {	
		
		while (jawMain.localEulerAngles.x > _jawStartRotation.x && _isClosing) {
			
			// At 50 degrees per second, closing from 15 degrees takes about 0.3 s. Only X is
			// rebuilt here, so Y and Z of the rest rotation come back only through Reset.
			jawMain.localRotation = Quaternion.RotateTowards (Quaternion.Euler(jawMain.localEulerAngles.x, 0, 0), Quaternion.Euler (_jawStartRotation.x, 0, 0), Time.deltaTime * 50f);
			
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
