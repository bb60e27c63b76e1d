/*
 * A shared singleton whose PlayButtonSfx plays the assigned click clip as a non-positional SFX at
 * volume 1 and pitch 1 whenever it is called.
 */
using UnityEngine;

public class InGameButtonClicks : UnitySingleton<InGameButtonClicks>
{
    #region Constants

    #endregion

    #region Public fields

    public AudioClip _buttonClick;

    #endregion

    #region Events

    #endregion

    #region Private fields

    #endregion

    #region Behavior
	public void PlayButtonSfx()
	{
		AudioManager.Instance.PlaySFX(_buttonClick, SoundType.SFX, 1f, 1f, true);
	}

    #endregion
}
