/*
 * Main start dialog. It registers itself with UGUIManager so the next OpenDialog clears it, and
 * switches between the full menu and a view with the start button, options button and title
 * hidden.
 */
using UnityEngine;
using Assets.Scripts.UGUIScripts.UIScripts.Dialogs;
using UnityEngine.UI;

public class StartPanel : BaseDialog
{
    public GameObject startBtn;
    public GameObject OptionsBtn;
    public GameObject TitleText;
    public GameObject NewRolebtn;
    public GameObject OldRolebtn;
  
    bool buttonsHidden;

    Image ImgNew;
    Image ImgOld;

    void Start()
    {
        UGUIManager.Instance.mDialogsList.Add(gameObject);
        ImgNew = NewRolebtn.GetComponent<Image>();
        ImgOld = OldRolebtn.GetComponent<Image>();
    }

    public void GateLevelToDefault()
    {
        // Returns the gate scroller to its first page, the value MainMenuMask otherwise sets from
        // the chapter.
        ScrollGate.scrollIndex = 0;
    }

    public void StartOnClick()
    {
        Application.LoadLevel(2);
    }

    /// <summary>
    /// buttonsHidden starts false, so the first call hides. The two role buttons stay active; only
    /// their image alpha changes between 0 and 255.
    /// </summary>
    public void ToggleBtns()
    {
        if(buttonsHidden)
        {
            startBtn.SetActive(true);
            OptionsBtn.SetActive(true);
            TitleText.SetActive(true);
            ImgNew.color = new Color32(255, 255, 255, 255);
            ImgOld.color = new Color32(255, 255, 255, 255);
            buttonsHidden = false;
        }
        else
        {
            startBtn.SetActive(buttonsHidden);
            OptionsBtn.SetActive(buttonsHidden);
            TitleText.SetActive(buttonsHidden);
            ImgNew.color = new Color32(255, 255, 255, 0);
            ImgOld.color = new Color32(255, 255, 255, 0);
            buttonsHidden = true;
        }
    }
}
