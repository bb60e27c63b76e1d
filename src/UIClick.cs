/*
 * Handles a click on this UI element. A back control runs SceneConfig's escape, and any other
 * element opens the dialog of the chosen type through UGUIManager; a click sound follows.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIClick : MonoBehaviour, IPointerClickHandler
{
    private string objName;
    public UGUIManager.DialogType type;
    public bool isEscape;
    public GameObject warningdlg;
    void Start()
    {
        objName = transform.name;
    }

    public void OnPointerClick(PointerEventData data)
    {
        // objName is read once at Start, so a later rename does not change this test.
        if (isEscape || objName == "Image(Back)") SceneConfig.Instance.EscapeType();
        else
        {
            if (type == UGUIManager.DialogType.GatePanel)
            {
                if (GameManager.SelectModel != "Player1")
                {
                    // GetInt returns 0 for a missing key, so an unset entry also shows warningdlg;
                    // the return skips the click sound.
                    if (PlayerPrefs.GetInt("com.alvara.manuganu2.item2") == 0)
                    {
                        warningdlg.SetActive(true);
                        return;
                    }
                }

            }
            UGUIManager.Instance.OpenDialog(type, false);
        }
        MainMenuSFX.Instance.PlaySFX();
    }
}
