/*
 * The level's manager: counts, lives and the level timer. It hears deaths (a life less; respawn
 * or game over), the end of the level (results) and the closing mask (the requested scene loads
 * then), and raises the level's events. The chosen player model is kept in PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;
using Assets.Scripts.UGUIScripts.InGameScript;

public class GameManager : UnitySingleton<GameManager>
{
	public static event Action OnResetCharacter;
	public static event Action OnLoadLevel;
	public static event Action OnLoadNextLevel;
	public static event Action OnStartToRun;
	public static event Action OnGetObjectivesResults;
	public static event Action OnGameOver;
	public static event Action<float, float> OnCallStarPanel;

	public static string loadLevel;
	public static int Relifecount; // paid revives used

	public static string SelectModel
	{
		get { return PlayerPrefs.GetString("selectModel", "Player1"); }
		set { PlayerPrefs.SetString("selectModel", value); }
	}

	public int blueStoneCount;
	public int medallionCount;
	public int lifeCount;
	public int MaxLifeCount;
	public float passedTime;
	public float levelCompleteTime;
	public bool gameHasPaused;
	public bool levelHasStarted;
	public bool reachFinish;
	public bool _buttonPanelCalled;
	public float starAnimationsDuration;

	private int _savedBlueStoneCount;
	private int _savedMedallionCount;
	private string _sceneToLoad;
	private float _respawnDelay = 1.5f;

	// From the loaded scene ("Level_N"), so they are right even before Awake.
	public string levelName { get { return Application.loadedLevelName; } }

	public int levelId
	{
		get
		{
			int id;
			int.TryParse(levelName.Replace("Level_", string.Empty), out id);
			return id;
		}
	}

	void OnEnable()
	{
		DeathTrigger.OnPlayerIsDead += PlayerIsDead;
		EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
		MaskCanvas.OnFinishMask += FinishMask;
		CheckPointTrigger.CheckPointPosition += CheckPoint;
	}

	void OnDisable()
	{
		DeathTrigger.OnPlayerIsDead -= PlayerIsDead;
		EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
		MaskCanvas.OnFinishMask -= FinishMask;
		CheckPointTrigger.CheckPointPosition -= CheckPoint;
	}

	void Update()
	{
		if (levelHasStarted && !gameHasPaused && !reachFinish)
			passedTime += Time.deltaTime;
	}

	public void LevelStarted()
	{
		levelHasStarted = true;
		if (OnStartToRun != null)
			OnStartToRun();
	}

	void CheckPoint(Vector3 position, int rotDirection)
	{
		_savedBlueStoneCount = blueStoneCount;
		_savedMedallionCount = medallionCount;
	}

	void PlayerIsDead()
	{
		lifeCount--;
		if (LifeCountBar.Instence != null)
			LifeCountBar.Instence.RefReshLifeBar();

		if (lifeCount > 0)
			StartCoroutine(RespawnLater());
		else if (OnGameOver != null)
			OnGameOver();
	}

	IEnumerator RespawnLater()
	{
		yield return new WaitForSeconds(_respawnDelay);
		ResetCharacter();
	}

	// The pickups re-arm, so the counts go back to the last checkpoint's.
	void ResetCharacter()
	{
		blueStoneCount = _savedBlueStoneCount;
		medallionCount = _savedMedallionCount;
		if (OnResetCharacter != null)
			OnResetCharacter();
	}

	public void Free_ReLife()
	{
		UnityHelper.Instance.FreeReLifeCount--;
		lifeCount = MaxLifeCount;
		if (LifeCountBar.Instence != null)
			LifeCountBar.Instence.RefReshLifeBar();
		ResetCharacter();
		UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GamePanel, true);
	}

	void EndOfLevel()
	{
		reachFinish = true;
		levelCompleteTime = passedTime;
		if (OnGetObjectivesResults != null)
			OnGetObjectivesResults();
	}

	public bool OpenCurGate(int chapter)
	{
		return OpenGate.OpenCurGate(chapter);
	}

	public void SetNextLevelUnLock()
	{
		PlayerPrefs.SetInt("Level_" + (levelId + 1) + "_Unlock", 1);
	}

	public void RestartLevel()
	{
		LoadAfterMask(levelName, false);
	}

	public void LoadMainMenu()
	{
		LoadAfterMask("MainMenu", false);
	}

	public void LoadNextLevel()
	{
		LoadAfterMask(levelId < 40 ? "Level_" + (levelId + 1) : "TheEnd", true);
	}

	// The callers have opened the closing mask; the scene loads when it ends.
	void LoadAfterMask(string scene, bool next)
	{
		_sceneToLoad = scene;
		if (OnLoadLevel != null)
			OnLoadLevel();
		if (next && OnLoadNextLevel != null)
			OnLoadNextLevel();
	}

	void FinishMask()
	{
		if (_sceneToLoad != null)
			Application.LoadLevel(_sceneToLoad);
	}
}
