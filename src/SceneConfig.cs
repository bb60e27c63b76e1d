/*
 * Main-menu scene controller. On load it opens the mask, then opens either the start panel or,
 * when RelifeDialog.isRelife shows a return from the revive dialog, the gate panel. Each frame it
 * turns the Escape key into a step back through the dialog hierarchy and plays a sound effect.
 * Instance is set to whichever object ran Awake last.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.UGUIScripts.UIScripts.Dialogs;
using SGZPJBInterface;

public class SceneConfig : MonoBehaviour
{
    public static SceneConfig Instance = null;

    void Awake()
    {
        Instance = this;

        // The mask opens with rotateDirection true here, whereas RelifeDialog opens it with false
        // when leaving a level.
        UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, true);
    }

    void Start()
    {

        StartCoroutine(WaitSleep());
    }

    IEnumerator WaitSleep()
    {
        // A normal start waits 0.1 s and opens StartPanel with isEscape false, so UGUIManager sets
        // typeNum 0 for the camera.
        if (!RelifeDialog.isRelife)
        {
            yield return new WaitForSeconds(0.1f);
            UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.StartPanel, false);
        }
        else
        {
            StartCoroutine(OpenScrollPanel());
        }
    }

    /// <summary>
    /// The flag is cleared only after the gate panel opens, so a later main-menu load shows the
    /// start panel again.
    /// </summary>
    IEnumerator OpenScrollPanel()
    {
        yield return new WaitForSeconds(0.5f);
        UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GatePanel, false);

        RelifeDialog.isRelife = false;
    }

    // 返回
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            EscapeType();
            MainMenuSFX.Instance.PlaySFX();
        }
    }

    /// <summary>
    /// Maps the current dialog to its parent. OpenDialog is called with isEscape true, which skips
    /// UGUIManager's own typeNum mapping, so typeNum is set here to choose the camera move: 3 moves
    /// 1 to 0, 4 moves 2 to 1, 1 moves 0 to 1. From StartPanel, "JD" and "IG" quit the app and
    /// every other platform opens ExitPanel. Dialogs not listed ignore Escape.
    /// </summary>
    public void EscapeType()
    {
        UGUIManager.DialogType currentType = UGUIManager.Instance.type;
        switch (currentType)
        {
            case UGUIManager.DialogType.StartPanel:
                Debug.LogError("自定义退出按钮:Platform:" + UnityHelper.Current_PlatformType);
                if (UnityHelper.Current_PlatformType == "JD")
                {
	                    UnityHelper.Unity_ExitApp();
                }
                else if (UnityHelper.Current_PlatformType == "IG")
                {
                    UnityHelper.Unity_ExitApp();
                }
                else if (UnityHelper.Current_PlatformType == "WO")
                {
                    UGUIManager.Instance.typeNum = 1;
                    UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.ExitPanel, true);
                }
                else
                {
                    UGUIManager.Instance.typeNum = 1;
                    UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.ExitPanel, true);
                }
                break;
            case UGUIManager.DialogType.GatePanel:
            case UGUIManager.DialogType.SettingPanel:
            case UGUIManager.DialogType.ExitPanel:
                UGUIManager.Instance.typeNum = 3;
                UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.StartPanel, true);
                break;
            case UGUIManager.DialogType.SelectGatePanel:
                UGUIManager.Instance.typeNum = 4;
                UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GatePanel, true);
                break;
            case UGUIManager.DialogType.ResetPanel:
            case UGUIManager.DialogType.AboutGamePanel:
            case UGUIManager.DialogType.AboutMePanel:
                UGUIManager.Instance.typeNum = 4;
                UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.SettingPanel, true);
                break;
            default:
                break;
        }
    }
}
