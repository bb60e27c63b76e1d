/*
 * Holds the three star objectives for the current level: finish time, blue stone count and
 * medallion count. Awake restores which objectives were already met from PlayerPrefs keys built
 * from the level name. It loads the first two thresholds from XML data and fixes the medallion
 * target at 3. When GameManager raises OnGetObjectivesResults, GetResults compares the level's
 * figures with the thresholds and records the outcome.
 */
using UnityEngine;

public class ObjectiveManager : UnitySingleton<ObjectiveManager>
{
	//=============================
	//======= Local Variables =====
	public bool	objective_1_Success;
	public bool	objective_2_Success;
	public bool	objective_3_Success;

	public int	_objective_1_Threshold;
	public int	_objective_2_Threshold;
	public int	_objective_3_Threshold;

	
	//==============================
	//======= Unity==================
	void Awake()
	{
		transform.parent = GameObject.Find("MANAGERS").transform;

		objective_1_Success = (PlayerPrefs.GetInt(GameManager.Instance.levelName + "_Objective_1_Success", 0) == 1 ? true : false);
		objective_2_Success = (PlayerPrefs.GetInt(GameManager.Instance.levelName + "_Objective_2_Success", 0) == 1 ? true : false);
		objective_3_Success = (PlayerPrefs.GetInt(GameManager.Instance.levelName + "_Objective_3_Success", 0) == 1 ? true : false);

		_objective_1_Threshold	= LoadObjectiveXMLData.LoadFromXml(GameManager.Instance.levelName,"time");
		_objective_2_Threshold	= LoadObjectiveXMLData.LoadFromXml(GameManager.Instance.levelName,"blueStone");
		_objective_3_Threshold  = 3;
	}


	void OnEnable()
	{
		GameManager.OnGetObjectivesResults += GetResults;
	}
	
	
	
	
	void OnDisable()
	{
		GameManager.OnGetObjectivesResults -= GetResults;
	}
	
	
	//==============================
	//======= Custom Functions======
	void GetResults()
	{
		// Time is the only objective where a lower value wins. The time analytics event is
		// reported whether or not the objective is met.
		if (GameManager.Instance.levelCompleteTime <= _objective_1_Threshold)
		{
			TimeEventFilter (GameManager.Instance.levelCompleteTime);

			objective_1_Success = true;
			// Preferences are written only on success, so a saved 1 survives later failed runs
			// even though the in-memory flag turns false.
			PlayerPrefs.SetInt(GameManager.Instance.levelName + "_Objective_1_Success", 1);
		}
		else
		{
			TimeEventFilter (GameManager.Instance.levelCompleteTime);
			objective_1_Success = false;
		}
		
		if (GameManager.Instance.blueStoneCount >= _objective_2_Threshold)
		{
			objective_2_Success = true;
			PlayerPrefs.SetInt(GameManager.Instance.levelName + "_Objective_2_Success", 1);
		}
		else
		{
			objective_2_Success = false;
		}
		
		if (GameManager.Instance.medallionCount >= _objective_3_Threshold)
		{
			objective_3_Success = true;
			PlayerPrefs.SetInt(GameManager.Instance.levelName + "_Objective_3_Success", 1);
		}
		else
		{
			objective_3_Success = false;
		}
	}



	void TimeEventFilter(float LevelTime)
	{
		// Sends one analytics event per time band: up to 60.2 s, then up to 120, 180, 240, 300,
		// 360 and 600 s. A 95 s run falls in the second band, and anything over 600 s sends
		// nothing.
		if(LevelTime <= 60.2f)
		{
			UnityHelper.Unity_EventStatistics("单局游戏时长在1分钟之内过关");
		}
		else if(LevelTime > 60.2f && LevelTime <= 120f)
		{
			UnityHelper.Unity_EventStatistics("单局游戏时长在1-2分钟之间过关");
		}
		else if(LevelTime > 120f && LevelTime <= 180f)
		{
			UnityHelper.Unity_EventStatistics("单局游戏时长在2-3分钟过关");
		}
		else if(LevelTime > 180f && LevelTime <= 240f)
		{
			UnityHelper.Unity_EventStatistics("单局游戏时长在3-4分钟过关");
		}
		else if(LevelTime > 240f && LevelTime <= 300f)
		{
			UnityHelper.Unity_EventStatistics("单局游戏时长在4-5分钟过关");
		}
		else if(LevelTime > 300f && LevelTime <= 360f)
		{
			UnityHelper.Unity_EventStatistics("单局游戏时长在5-6分钟过关");
		}
		else if(LevelTime > 360f && LevelTime <= 600f)
		{
			UnityHelper.Unity_EventStatistics("单局游戏时长在6-10分钟过关");
		}
	}
}
