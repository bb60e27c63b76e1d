/*
 * Plays the ParticleSystem on this same object whenever Boss_4_OpenJawEvent raises
 * OnInstantiateBossProjectile. On GameManager.OnResetCharacter it stops the system if it is still
 * playing.
 */
using UnityEngine;

public class Boss_4_ShootingFx : MonoBehaviour {

	private ParticleSystem _fx;

	private void Awake() {
		_fx = gameObject.GetComponent<ParticleSystem> ();
	}
	
	private void OnEnable() {
		Boss_4_OpenJawEvent.OnInstantiateBossProjectile += InstantiateProjectile;

		GameManager.OnResetCharacter += Reset;
	}
	
	private void OnDisable() {
		Boss_4_OpenJawEvent.OnInstantiateBossProjectile -= InstantiateProjectile;

		GameManager.OnResetCharacter -= Reset;
	}
	
	private void InstantiateProjectile() {

		_fx.Play ();
	} 

	private void Reset() {
		
		if (_fx.isPlaying)
		{
			_fx.Stop();
		}
	}
}
