/*
 * A music toggle saved in PlayerPrefs "MuteMusic" (0 plays, 1 muted). Start restores the saved
 * state and Click flips it. Each change pauses or resumes AudioManager music, sets the icon alpha
 * to 1 or 0.2, and raises OnEnableMusicEvent with true when music is on.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIMusicOnOffControl : UIMusicFXLanguageControl {

    /// <summary>
    /// Static, so subscribers are shared across instances and are called on every change.
    /// </summary>
    public static event Action<bool> OnEnableMusicEvent;
    Color colorSelf;
    bool isEnabelMusic;
    void Start()
    {
        int savedMusicState = PlayerPrefs.GetInt("MuteMusic", 0);
        colorSelf = Color.white;
        MusicOnOff(savedMusicState);
    }

    public void Click()
    {
        // The flip picks the target state; MusicOnOff then writes the same value back together
        // with the icon and saved setting.
        isEnabelMusic = !isEnabelMusic;
        if (isEnabelMusic)
        {
            MusicOnOff(0);
        }
        else
        {
            MusicOnOff(1);
        }

        MainMenuSFX.Instance.PlaySFX();
    }

    void MusicOnOff(int muteState)
    {
        // Any saved value other than 0 is treated as muted.
        if (muteState ==0)
        {
            isEnabelMusic = true;
            colorSelf.a = 1f;
            imageChange.color = colorSelf;
            AudioManager.Instance.UnPauseMusic();
            PlayerPrefs.SetInt("MuteMusic", 0);
            if(OnEnableMusicEvent !=null)
            {
                OnEnableMusicEvent(true);
            }
        }
        else
        {
            isEnabelMusic = false;
            colorSelf.a = 0.2f;
            imageChange.color = colorSelf;
            AudioManager.Instance.PauseMusic();
            PlayerPrefs.SetInt("MuteMusic", 1);
            if (OnEnableMusicEvent != null)
            {
                OnEnableMusicEvent(false);
            }
        }

    }
}
