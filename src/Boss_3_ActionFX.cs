/*
 * Plays the first child particle system and the sfx clip each time
 * Boss_3_InstantiateProjectileTrigger raises OnInstantiateProjectile. That event fires only from
 * triggers whose riseEnterEvent is set.
 */
using UnityEngine;

public class Boss_3_ActionFX : MonoBehaviour {

	public AudioClip sfx;
	private ParticleSystem _particleFX;

	private void Awake () {

		_particleFX = GetComponentInChildren<ParticleSystem> ();

	}

	private void OnEnable() {
		
		Boss_3_InstantiateProjectileTrigger.OnInstantiateProjectile += Action;
	}
	
	private void OnDisable() {
		Boss_3_InstantiateProjectileTrigger.OnInstantiateProjectile -= Action;
	}

	private void Action()
	{
		_particleFX.Play ();

		AudioManager.Instance.PlaySFX(sfx, SoundType.SFX, 1f, 1f, true);

	}
}
