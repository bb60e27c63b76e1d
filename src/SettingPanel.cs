/*
 * Settings dialog whose music and sound-effect buttons forward their clicks to the assigned on/off
 * controls.
 */
using UnityEngine;
using Assets.Scripts.UGUIScripts.UIScripts.Dialogs;

public class SettingPanel : BaseDialog
{
    public UIMusicOnOffControl music;
    public UISfxOnOffControl sfx;

    void Start ()
    {
    }

    public void ClickMusic()
    {
        music.Click();
    }

    public void ClickSfx()
    {
        sfx.Click();
    }

    void OnClick1()
    {
    }

    void OnClick2()
    {
    }
}
