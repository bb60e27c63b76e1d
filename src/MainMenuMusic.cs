/*
 * Starts the main theme at volume 0.25, sets the child AudioSource to loop, and calls
 * AudioManager.CrossFade with a time of 1 when MainMenuManager raises OnLoadLevel.
 */
using UnityEngine;

public class MainMenuMusic : MonoBehaviour 
{
	public AudioClip mainTheme;

	private AudioSource _audioSource;
	private float _musicVolume = .25f;
	
	void OnEnable()
	{
		MainMenuManager.OnLoadLevel += LoadLevel;
	}
	
	void OnDisable()
	{
		MainMenuManager.OnLoadLevel -= LoadLevel;
	}
	
	void Start()
	{
		AudioManager.Instance.PlayMusic( mainTheme, SoundType.Music, _musicVolume, false );

		_audioSource = GetComponentInChildren<AudioSource>();
		_audioSource.loop = true;
	}

	private void LoadLevel() {
		AudioManager.Instance.CrossFade( false, true, 1f, 0f );
	}
}
