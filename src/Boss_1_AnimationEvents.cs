/*
 * Plays the boss attack and anger clips through AudioManager.Instance.PlaySFX. Each clip starts
 * only while its stored AudioSource is null. Anger is skipped once EndOfLevelTrigger.OnEndOfLevel
 * has fired.
 */
using UnityEngine;

public class Boss_1_AnimationEvents : MonoBehaviour {

	public AudioClip _bossAttack;
	public AudioClip _bossAnger;

	private AudioSource _attackSfxSource;
	private AudioSource _angerSfxSource;

	private bool _levelIsEnded = false;

	private void OnEnable() {
		EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
	}
	
	private void OnDisable() {
		EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
	}

	private void PlayAttackSFX () {
		
		// A value from 0.85 to 1 is passed where anger uses a fixed 1f, so attack plays vary from
		// one to the next.
		float pitch = Random.Range (0.85f, 1f);
		
		if(_attackSfxSource == null)
		{
			_attackSfxSource = AudioManager.Instance.PlaySFX(_bossAttack, SoundType.SFX, 1f, pitch, true);
		}
	}
	
	private void PlayAngerSFX () {

		if(!_levelIsEnded)
		{
			if(_angerSfxSource == null)
			{
				_angerSfxSource = AudioManager.Instance.PlaySFX(_bossAnger, SoundType.SFX, 1f, 1f, true);
			}
		}
	}

	private void EndOfLevel()
	{
		_levelIsEnded = true;
	}
}
