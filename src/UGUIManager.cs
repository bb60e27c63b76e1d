/*
 * Scene-wide dialog manager reached through the static Instance set in Awake. OpenDialog replaces
 * the tracked dialogs with one instance of the prefab whose BaseDialog.dialogType matches, parents
 * it under the "Canvas" object and, in the MainMenu scene, moves the camera according to typeNum.
 * OpenMask instantiates mask prefabs outside that tracking. The GamePanel and PausePanel events
 * let subscribers take over in Clear, so the tracked dialogs are not destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.UGUIScripts.UIScripts.Dialogs;

public class UGUIManager : MonoBehaviour
{
	public enum DialogType
    {
        GamePanel,
		StartPanel,
        EndPanel,
		GatePanel,
		SettingPanel,
		SelectGatePanel,
		ExitPanel,
		ResetPanel,
		AboutGamePanel,
		MaskCanvas,
		Max,
		ReLife,
		AboutMePanel,
        BuyNewCharacterPanel,
        GateMove,
	}

	public LayerMask mainCameraLayer;

    public static UGUIManager Instance = null;
    [HideInInspector]
    public DialogType type;
    [HideInInspector]
    public int typeNum = 0;

    Camera mainCam;
    CameraMove moveCamera;

    public static event System.Action GamePanel;
    public static event System.Action PausePanel;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        //---Mask
        mainCam = Camera.main;

        mainCam.cullingMask = mainCameraLayer;

        //---计数
        TimeCounter._canCountDown = false;
    }

    public List<GameObject> mDialogsPrefabs = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> mDialogsList = new List<GameObject>();

    /// <summary>
    /// type is stored before Clear runs, so Clear branches on the dialog being opened. Only the
    /// first matching prefab is used. Every non-null prefab must carry a BaseDialog, or the
    /// comparison throws on the null result. A type with no prefab still clears the old dialogs and
    /// opens nothing.
    /// </summary>
    public void OpenDialog(DialogType dlgType, bool isEscape)
    {
        type = dlgType;
        if (!isEscape)
            TypeChange(type);

        // The camera reads typeNum, so this must follow TypeChange or the caller's own typeNum
        // assignment.
        if (Application.loadedLevelName == "MainMenu")
            CameraMove();

        Clear();

        for (int i = 0; i < mDialogsPrefabs.Count; i++)
        {
            GameObject go = mDialogsPrefabs[i];

            if (go != null && go.GetComponent<BaseDialog>().dialogType == dlgType)
            {
                GameObject dlgObj = Instantiate(go) as GameObject;

                RectTransform rectTransform = dlgObj.GetComponent<RectTransform>();

                rectTransform.SetParent(GameObject.Find("Canvas").transform);
                rectTransform.sizeDelta = new Vector2(0f, 0f);
                dlgObj.transform.localScale = Vector3.one;

                mDialogsList.Add(dlgObj);


                break;
            }
        }
    }

    /// <summary>
    /// Unlike OpenDialog, this instantiates every matching prefab, clears nothing and adds nothing
    /// to mDialogsList, so Clear never removes masks. Each match needs a MaskCanvas component.
    /// </summary>
    public void OpenMask(DialogType dlgType, bool rotateDir)
    {
        for (int i = 0; i < mDialogsPrefabs.Count; i++)
        {
            GameObject go = mDialogsPrefabs[i];

            if (go != null && go.GetComponent<BaseDialog>().dialogType == dlgType)
            {
                GameObject dlgObj = Instantiate(go) as GameObject;

                dlgObj.GetComponent<MaskCanvas>().rotateDirection = rotateDir;

            }
        }
    }

    public static event System.Action OnChangeLanguageClicked;
    public void ChangeLanguage()
    {
        if (OnChangeLanguageClicked != null)
        {
            OnChangeLanguageClicked();
        }
    }


    /// <summary>
    /// For EndPanel, the GamePanel event is raised once per tracked object and nothing is
    /// destroyed. For GamePanel, a PausePanel subscriber takes priority, then GamePanel, and
    /// objects are destroyed only when neither has subscribers. Other types destroy through
    /// BaseDialog.DestoryObj when present, else Destroy. The list is emptied in every case.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < mDialogsList.Count; i++)
        {
            GameObject obj = mDialogsList[i];

            if (obj != null)
            {
                if (type == DialogType.EndPanel)
                {
                    if (GamePanel != null)
                    {
                        GamePanel();
                    }
                }else if (type==DialogType.GamePanel)
                {
                    if (PausePanel != null)
                    {
                        PausePanel();
                    }else if (GamePanel != null)
                    {
                        GamePanel();
                    }
                    else
                    {
                        var baseDialog = obj.GetComponent<BaseDialog>();
                        if (baseDialog != null)
                        {
                            baseDialog.DestoryObj();
                        }
                        else
                        {
                            Destroy(obj);
                        }
                       
                    }
                }
                else
                {
                    var baseDialog = obj.GetComponent<BaseDialog>();
                    if (baseDialog != null)
                    {
                        baseDialog.DestoryObj();
                    }
                    else
                    {
                        Destroy(obj);
                    }

                }
                
            }
        }

        mDialogsList.Clear();
    }

    /// <summary>
    /// Levels used for camera moves: StartPanel is 0; GatePanel, SettingPanel and ExitPanel are 1;
    /// the deeper panels are 2. Other types leave typeNum unchanged.
    /// </summary>
    private void TypeChange(DialogType typeChange)
    {
        switch (typeChange)
        {
            case DialogType.StartPanel:
                typeNum = 0;
                break;
            case DialogType.GatePanel:
            case DialogType.SettingPanel:
            case DialogType.ExitPanel:
                typeNum = 1;
                break;
            case DialogType.SelectGatePanel:
            case DialogType.ResetPanel:
            case DialogType.AboutGamePanel:
			case DialogType.AboutMePanel:
                typeNum = 2;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each typeNum passes a pair of positions to Move. For example, StartPanel to GatePanel gives
    /// typeNum 1 and Move(0, 1), and Escape back sets 3 for Move(1, 0). Any other typeNum moves
    /// nothing.
    /// </summary>
    private void CameraMove()
    {

        moveCamera = mainCam.transform.GetComponent<CameraMove>();

        switch(typeNum)
        {
            case 1:
                moveCamera.Move(0,1);
                break;
            case 2:
                moveCamera.Move(1,2);
                break;
            case 3:
                moveCamera.Move(1, 0);
                break;
            case 4:
                moveCamera.Move(2, 1);
                break;
            case 0:
                moveCamera.Move(2, 0);
                break;
        }
    }

    /// <summary>
    /// Restores normal time scale and clears the pause flag once a countdown ends.
    /// </summary>
    public void FinishCountdown()
    {
        Time.timeScale = 1F;
        GameManager.Instance.gameHasPaused=false;
    }

}
