/*
 * When player control is disabled, plays the finishing clip at half volume and asks AudioManager
 * to cross-fade. _isPlaying locks after the first call, so later events do nothing for the rest of
 * this component's life.
 */
using UnityEngine;

public class FadeInOutMusicOver : MonoBehaviour
{
    #region Constants

    #endregion

    #region Public fields

    public AudioClip musicOver;
    #endregion

    #region Events

    #endregion

	#region Private fields
	private bool _isPlaying;
	#endregion

    #region Behavior
	private void Awake()
	{
		_isPlaying = false;
	}

	private void OnEnable()
	{
		MutePlayerControl.OnDisableControl += PlayFinishSfx;
	}

	private void OnDisable()
	{
		MutePlayerControl.OnDisableControl -= PlayFinishSfx;
	}

	private void PlayFinishSfx()
	{
		if (!_isPlaying)
		{
			_isPlaying = true;
			AudioManager.Instance.PlaySFX(musicOver, SoundType.SFX, 0.5f, 1.0f, true);
			AudioManager.Instance.CrossFade(false, true, 0.5f, 1.0f);
		}
	}

    #endregion
}
