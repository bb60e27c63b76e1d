/*
 * A singleton that plays the menu's button, error and extra-level-unlock clips through
 * AudioManager with the same fixed settings. MainMenuGuiManager's back methods call PlaySFX.
 */
using UnityEngine;

public class MainMenuSFX : UnitySingleton<MainMenuSFX> {
	
	public AudioClip buttonSFX;
	public AudioClip buttonErrorSFX;
	public AudioClip extraLevelUnlock;
	
	private bool muteSFX;
	private bool muteMusic;
	
	public void PlaySFX() {
		AudioManager.Instance.PlaySFX( buttonSFX, SoundType.SFX, 1f, 1f, true );
	}
	
	public void PlayErrorSfx() {
		AudioManager.Instance.PlaySFX( buttonErrorSFX, SoundType.SFX, 1f, 1f, true );
	}

	public void PlayExtraLevelUnlockSfx() {
		AudioManager.Instance.PlaySFX( extraLevelUnlock, SoundType.SFX, 1f, 1f, true );
	}
}
