using System;
using UnityEngine;

/// <summary>
/// when player enters water, a trigger event is called to enable player to swim.
/// Collider or an Empty GameObject could be attached, but be sure the collider fully surrounding the area should be swimmable.
/// When the collider's "Is Trigger" is true, the collider acts like water.
/// </summary>

public class SwimModeTrigger : MonoBehaviour
{
    #region Fields

    public bool canSwim;

    public AudioClip splashStart; // Splash sound when you jump into water
    public AudioClip splashEnd; // Splash sound when you jump out of water

    public AudioClip underWaterFX; // Under water background sound when you jump out of water

    private bool _canUseSpashSfx; // Flag for test if we can use Splash sound

    private AudioSource _underWaterSource; // Always update the AudioSource of playing background sound

    private AudioClip _sfx; // Always update the current AudioClip

    private bool _enableMusicByDefault;
    private bool _enableSfxByDefault;

    #endregion

    #region Events

    /// <summary>
    /// OnSwimMode - When the player enters the trigger area, the PlayerMotor class kicks in, thus letting the PlayerMotor class subscribe this event.
    /// </summary>
    public static event Action<bool> OnSwimMode;
    
    /// <summary>
    /// CurrentSource - Allow the MainMenu with this SwimModeTrigger attached and the IsoTile object to call it.
    /// </summary>
    public static event Action<AudioSource> CurrentSource;

    #endregion

    #region Methods

    /// <summary>
    /// This is the first function to be called, so do some initializations.
    /// </summary>
    void Awake()
    {
        _sfx = canSwim ? splashStart : splashEnd;
    }

    void OnEnable()
    {
        CurrentSource += CurrentAudioSource;

        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        CurrentSource -= CurrentAudioSource;

        GameManager.OnResetCharacter -= Reset;
    }

    /// <summary>
    /// Do some initialization at the game startup.
    /// </summary>
    void Start()
    {
        _enableMusicByDefault = AudioManager.Instance.enableMusic;

        _enableSfxByDefault = AudioManager.Instance.enableSFX;
    }

    /// <summary>
    /// When the player enters this area, this method is called.
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {          
            // For normal level progression
            if (OnSwimMode != null)
            {
                OnSwimMode(canSwim);
            }

            if (_enableSfxByDefault)
            {
                // Play SFX
                AudioManager.Instance.PlaySFX(_sfx, SoundType.SFX, 1.0f, 1.0f, true);
            }

            // Chloe is inside the water
            if (canSwim)
            {
                _sfx = splashStart;

                // Cut off the background music so we can hear under water sound
                if (_enableMusicByDefault)
                {
                    AudioManager.Instance.PauseMusic();
                }
               
                // Get a AudioSource object to control the underwater background sound
                if (_underWaterSource == null && _enableSfxByDefault)
                {
                    _underWaterSource = AudioManager.Instance.PlaySFX(underWaterFX, SoundType.SFX, 1.0f, 1.0f, false);
                    _underWaterSource.loop = true;
                }

                // Pass the AudioSource object to MainMenu with SwimModeTrigger attached and the IsoTile object
                if (CurrentSource != null)
                {
                    CurrentSource(_underWaterSource);
                }
            }
            else // Chloe is outside the water
            {
                _sfx = splashEnd;

                // Restore the background music so we can hear it when Chloe is outside the water
                if (_enableMusicByDefault)
                {
                    AudioManager.Instance.UnPauseMusic();
                }

                // Destroy AudioSource so we could not hear the underwater sound
                if (_enableSfxByDefault && _underWaterSource != null)
                {
                    AudioManager.Instance.StopSFX(_underWaterSource);
                }
            }
        }           
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player") && canSwim)
        {
            if (col.transform.position.y > transform.position.y)
            {
                // For normal level progression
                if (OnSwimMode != null)
                {
                    OnSwimMode(false);
                }

                _sfx = splashEnd;

                // Restore the background music so we can hear it when Chloe is outside the water
                if (_enableMusicByDefault)
                {
                    AudioManager.Instance.UnPauseMusic();
                }

                // Destroy AudioSource so we could not hear the underwater sound
                if (_enableSfxByDefault && _underWaterSource != null)
                {
                    AudioManager.Instance.StopSFX(_underWaterSource);
                }
            }
        }
    }

    /// <summary>
    /// Receive the sound AudioSource sent from the SwimModeTrigger class.
    /// </summary>
    /// <param name="source"></param>
    void CurrentAudioSource(AudioSource source)
    {
        _underWaterSource = source;
    }

    /// <summary>
    /// Reset the audio while the player is dead.
    /// </summary>
    void Reset()
    {
        // The player must be out of the water to die, so we can't play underwater audio again.
        // If we reset the underwater sound, the music and the audio waring about the player is low on health would play together.
        // so just stop the sound during death.
        if (_enableMusicByDefault)
        {
            AudioManager.Instance.UnPauseMusic();
        }
        if (_enableSfxByDefault && _underWaterSource != null)
        {
            AudioManager.Instance.StopSFX(_underWaterSource);
        }      
    }

    #endregion
}
