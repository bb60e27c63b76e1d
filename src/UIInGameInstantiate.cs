/*
 * Builds the in-game UI and routes pause, end-of-level and game-over to UGUIManager dialogs. Awake
 * creates the canvas and objective manager from prefabs and listens for game over. Start opens the
 * game panel and records how many objectives were already met. When player control is disabled,
 * PauseOrEnd either pauses behind the end panel or, after the finish, shows that panel following a
 * delay.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIInGameInstantiate : MonoBehaviour 
{
	public GameObject 	canvasMian;
	public GameObject   gamePanel;
	public GameObject	pausePanel;
	public GameObject	canvasMask;
	public GameObject   ObjectiveManagerObj;

	public static UIInGameInstantiate instance;
	/// <summary>
	/// A public static delegate field rather than an event, so other classes can both subscribe to
	/// it and invoke it.
	/// </summary>
	public static Action<bool> TutorialsOnOff;

	[HideInInspector]
	public bool isPause;
	[HideInInspector]
	public int oldStarsNum;

	void Awake()
	{
		instance = this;
		// The prefab reference is replaced by the spawned instance, which is renamed Canvas so
		// that GameObject.Find("Canvas") can locate it.
		canvasMian = Instantiate(canvasMian) as GameObject;
		canvasMian.name = "Canvas";
		ObjectiveManagerObj = Instantiate(ObjectiveManagerObj) as GameObject;
		ObjectiveManagerObj.transform.SetParent(GameObject.Find("MANAGERS").transform);
		UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, true);
		// Subscribed in Awake and removed in OnDestroy, so the ReLife dialog still opens while
		// this component is disabled.
		GameManager.OnGameOver += ReLifeDialog;
	}


	void Start () 
	{
		UGUIManager.Instance.OpenDialog (UGUIManager.DialogType.GamePanel, true);
		CountOldStars();
	}
	
	/// <summary>
	/// Adds one for each objective flag already true at Start, giving 0 to 3 stars.
	/// </summary>
	void CountOldStars()
	{
		if(ObjectiveManager.Instance.objective_1_Success)
		{
			oldStarsNum++;
		}
		if(ObjectiveManager.Instance.objective_2_Success)
		{
			oldStarsNum++;
		}
		if(ObjectiveManager.Instance.objective_3_Success)
		{
			oldStarsNum++;
		}
	}
	
	void OnEnable() 
	{
		MutePlayerControl.OnDisableControl += PauseOrEnd;
	}
	
	void OnDisable()
	{
		MutePlayerControl.OnDisableControl -= PauseOrEnd;
	}

	void OnDestroy()
	{
		GameManager.OnGameOver -= ReLifeDialog;
	}
	
	public void PauseOrEnd()
	{
		if(!GameManager.Instance.reachFinish)
		{
			// Before the finish, time is frozen and the end panel opens as a pause screen.
			Time.timeScale = 0f;
			GameManager.Instance.gameHasPaused = true;
			UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.EndPanel, false);
		}
		else
		{
			StartCoroutine(GameEnd());
		}
	}
	
	IEnumerator GameEnd()
	{
		UGUIManager.Instance.Clear();
		// Time is not frozen in this branch, so the 3.5-second wait runs on normal scaled time.
		yield return new WaitForSeconds(3.5f);
		GameManager.Instance._buttonPanelCalled = false;
		UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.EndPanel, false);
	}
	
	public void Game()
	{
		UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GamePanel, false);
	}
	public void ReLifeDialog()
	{
		UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.ReLife, false);
		Debug.Log(111);
	}
}
