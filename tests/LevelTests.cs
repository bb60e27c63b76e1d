// Jobs J13, J16-J20, J27-J29 (a level) through the game's own classes in the start's "Level_N" scene,
// and the rules they rest on: lives and game over, the objectives against the level's data, unlocking
// and the chapter key, pausing the timer.
using System.Linq;
using Assets.Scripts.UGUIScripts.InGameScript;
using Assets.Scripts.UGUIScripts.UIScripts.Dialogs;
using SGZPJBInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Scenes;
using static TestWorld;

public class LevelTests
{
	static GameManager Game { get { return GameManager.Instance; } }
	static Transform Player { get { return GameObject.FindWithTag("Player").transform; } }

	// The start, then the level loaded as the level select loads it (after the prefs a test sets).
	static void Level(int n = 1, System.Action prefs = null)
	{
		Start(null, 1f);
		UnityHelper.Instance.FreeReLifeCount = 0;
		if (prefs != null) prefs();
		Host.LoadScene("Level_" + n);
		Host.Run(1f);
		Host.Logs.Clear();
	}

	static void RunTo(float x)
	{
		for (int f = 0; f < 900 && Player.position.x < x; f++) Host.Step();
		Assert.True(Player.position.x >= x, "the player did not reach x = " + x);
	}

	// Runs on (started) until the player has fallen into the pit and lost a life.
	static void FallIntoPit()
	{
		int lives = Game.lifeCount;
		for (int f = 0; f < 900 && Game.lifeCount == lives; f++) Host.Step();
		Assert.Equal(lives - 1, Game.lifeCount);
	}

	// From the start: tap, jump the pit, reach the end and wait for the end panel.
	static void RunToTheEnd()
	{
		Press();
		RunTo(PitStart - 2);
		Press();
		RunTo(FinishX);
		Host.Run(6.5f);
		Assert.Equal("EndPanel", Open());
	}

	static bool Active(string name)
	{
		return Find(name) != null;
	}

	static int Prefs(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	[Fact]
	public void J13_LevelStart_UiManagersCharacterLivesTutorial()
	{
		Level(1, () => PlayerPrefs.SetInt("TutorialViewCount", 2));
		Assert.Equal("GamePanel", Open());
		Assert.Equal(GameObject.Find("MANAGERS").transform, ObjectiveManager.Instance.transform.parent);
		Assert.Equal(GameObject.Find("Canvas").transform, Find("Tutorial").transform.parent);
		Assert.Equal("Player1(Clone)", Player.name);
		Assert.Equal(new Vector3(0, 1, 0), Player.position);
		Assert.Equal(3, Game.lifeCount);
		Assert.Equal(3, Game.MaxLifeCount);
		Assert.Equal(3, LifeCountBar.Instence.imageLife.Count(i => i.gameObject.activeSelf));
		Assert.Equal(1, Game.levelId);
		Assert.False(Active("StopButton"));	// the stop button comes with level 4

		// No time counts before the first tap (J14 runs on from it); the tutorial goes after it.
		Host.Run(1f);
		Assert.Equal(0f, Game.passedTime);
		Press();
		Host.Run(2.5f);
		Assert.False(Active("Tutorial"));

		// The chosen character comes with its own lives; from level 4 the stop button is shown.
		Level(7, () => GameManager.SelectModel = "Player2");
		Assert.Equal("Player2(Clone)", Player.name);
		Assert.Equal(5, Game.lifeCount);
		Assert.Equal(7, Game.levelId);
		Assert.Equal("Level_7", Game.levelName);
		Assert.True(Active("StopButton"));
	}

	[Fact]
	public void J16_CollectBlueStonesAndMedallion_CountersFxAndSounds()
	{
		Level();
		Press();
		RunTo(15f);
		Assert.Equal(12, Game.blueStoneCount);
		Assert.Equal("12", Find("BlueStoneCount").GetComponent<Text>().text);
		Assert.False(GameObject.Find("BlueStone_12").GetComponent<BlueStoneCollect>().mesh.renderer.enabled);
		Assert.Equal(new Vector3(14, 1, 0), GameObject.Find("BlueStoneBurst(Clone)").transform.position);
		Assert.True(GameObject.Find("BlueStoneBurst(Clone)").GetComponent<ParticleSystem>().isPlaying);
		Assert.Contains("BlueStone", Playing());

		RunTo(16.5f);
		Assert.Equal(1, Game.medallionCount);
		Assert.Equal("1", Find("MedallionCount").GetComponent<Text>().text);
		Assert.Contains("Medallion", Playing());
		Assert.Equal(new Vector3(16, 1, 0), GameObject.Find("MedallionBurst(Clone)").transform.position);
	}

	[Fact]
	public void J17_CheckpointDeathRespawn_LifeLostCountersBackToCheckpoint()
	{
		Level();
		Press();
		RunTo(CheckPointX + 0.5f);
		Assert.Contains("Checkpoint", Playing());
		RunTo(PitStart - 2);
		Assert.Equal(20, Game.blueStoneCount);
		Assert.Equal(2, Game.medallionCount);

		FallIntoPit();
		Assert.True(Player.GetComponent<PlayerState>().isDead);
		Assert.True(Player.GetComponentInChildren<Animation>().IsPlaying("DeathFallDown"));
		Assert.Contains("fallDown", Playing());
		Assert.Contains("DeathCry", Playing());
		Assert.Equal("LifeUsed", LifeCountBar.Instence.imageLife[2].sprite.name);
		Assert.Equal("Life", LifeCountBar.Instence.imageLife[1].sprite.name);

		// After a short wait the character is back at the checkpoint with the counts it had there.
		Host.Run(1.6f);
		Assert.False(Player.GetComponent<PlayerState>().isDead);
		Assert.InRange(Player.position.x, CheckPointX, CheckPointX + 1f);
		Assert.Equal(1f, Player.position.y);
		Assert.Equal(12, Game.blueStoneCount);
		Assert.Equal(1, Game.medallionCount);
		Assert.Equal("12", Find("BlueStoneCount").GetComponent<Text>().text);
		Assert.Equal("1", Find("MedallionCount").GetComponent<Text>().text);
		Assert.True(GameObject.Find("BlueStone_13").GetComponent<BlueStoneCollect>().mesh.renderer.enabled);
		RunTo(PitStart - 2);
		Assert.Equal(20, Game.blueStoneCount);
		Assert.Equal(2, Game.lifeCount);
	}

	[Fact]
	public void Lives_EachDeathCostsOne_GameOverOnlyAtTheLast()
	{
		Level(1, () => GameManager.SelectModel = "Player2");
		Press();
		for (int lives = 4; lives >= 1; lives--)
		{
			FallIntoPit();
			Assert.Equal(lives, Game.lifeCount);
			Host.Run(1.6f);
			Assert.Equal("GamePanel", Open());
		}
		FallIntoPit();
		Assert.Equal(0, Game.lifeCount);
		Host.Run(1f);
		Assert.Equal("ReLife", Open());
		Assert.True(Player.GetComponent<PlayerState>().isDead);
		Assert.Equal(5, LifeCountBar.Instence.imageLife.Count(i => i.sprite.name == "LifeUsed"));
	}

	static void GameOver()
	{
		Press();
		for (int i = 0; i < 3; i++)
		{
			FallIntoPit();
			Host.Run(1.6f);
		}
		Assert.Equal("ReLife", Open());
	}

	[Fact]
	public void J18_GameOver_PaidReviveStaysUnpaid_HomeOpensTheLevelsPage()
	{
		Level(12);
		Host.LoadScene("Level_12");	// played a second time: one revive dialog still
		Host.Run(1f);
		GameOver();
		Assert.Single(Host.Logs, "111");
		Assert.Contains("Revive now and go on from the last checkpoint?", Texts());
		Assert.Contains("Ad: video", Host.Logs);

		Tap("Revive", 1f);
		Assert.Contains("Billing: com.alvara.manuganu2.item1 unpaid", Host.Logs);
		Assert.Equal(0, Game.lifeCount);
		Assert.Equal("ReLife", Open());
		Assert.True(Player.GetComponent<PlayerState>().isDead);

		Tap("Home", 2f);
		Assert.Contains(Host.Logs, l => l.StartsWith("Statistics: “第3章第2关”的放弃次数"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(2, ScrollGate.scrollIndex);
		Assert.Equal("GatePanel", Open());
		Assert.False(RelifeDialog.isRelife);
		Assert.True(Active("Level_12"));
		ScrollGate.scrollIndex = 0;
	}

	[Fact]
	public void Revive_WithAScroll_BringsTheLivesBackAtTheCheckpoint()
	{
		Level();
		UnityHelper.Instance.FreeReLifeCount = 1;	// only a test gives a scroll
		GameOver();
		Assert.Contains("You have 1 Revival Scrolls. Use one to revive?", Texts());
		Assert.Contains("Use scroll", Texts());

		Tap("Revive", 0.5f);
		Assert.Equal(0, UnityHelper.Instance.FreeReLifeCount);
		Assert.Equal(3, Game.lifeCount);
		Assert.Contains(Host.Logs, l => l.StartsWith("Statistics: 使用复活卷轴复活次数"));
		Assert.Equal("GamePanel", Open());
		Assert.False(Player.GetComponent<PlayerState>().isDead);
		Assert.InRange(Player.position.x, CheckPointX, CheckPointX + 4f);
		Assert.True(LifeCountBar.Instence.imageLife.Take(3).All(i => i.sprite.name == "Life"));
	}

	[Fact]
	public void J19_PauseStopsTheTimer_ResumeCounts321_MusicDucks()
	{
		Level();
		Press();
		Host.Run(2f);
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		Assert.Equal(0.3f, music.volume, 3);

		Tap("Pause", 1f);
		Assert.EndsWith("EndPanel", Open());	// the game panel's fade waits for the game to go on
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Game.gameHasPaused);
		Assert.True(Active("Continue") && Active("Home") && Active("Restart"));
		Assert.False(Active("Next"));
		Assert.Equal(0.075f, music.volume, 3);
		float time = Game.passedTime;
		float x = Player.position.x;
		Host.Run(2f);
		Assert.Equal(time, Game.passedTime);
		Assert.Equal(x, Player.position.x);

		Assert.True(Host.Click(Find("Continue")));
		Host.Step(2);
		Assert.EndsWith("EndPanel, GamePanel", Open());
		Text count = Find("Countdown").GetComponent<Text>();
		Assert.Equal("3", count.text);
		Host.Run(0.5f);
		Assert.Equal("2", count.text);
		Host.Run(0.4f);
		Assert.Equal("1", count.text);
		Assert.Equal(time, Game.passedTime);
		Host.Run(0.5f);
		Assert.False(Active("Countdown"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Game.gameHasPaused);
		Assert.Equal(0.3f, music.volume, 3);
		Host.Run(1f);
		Assert.InRange(Game.passedTime, time + 0.8f, time + 1.3f);
		Assert.Equal("GamePanel", Open());
	}

	[Fact]
	public void Pause_RestartReloadsTheLevel_HomeOpensTheMenu()
	{
		Level();
		Press();
		RunTo(10f);
		Tap("Pause", 1f);
		Tap("Restart", 2f);
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.Equal(0, Game.blueStoneCount);
		Assert.False(Game.levelHasStarted);
		Assert.Equal(0f, Player.position.x);
		Assert.Equal(1f, Time.timeScale);

		Press();
		Tap("Pause", 1f);
		Tap("Home", 2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J20_FinishLevel_StarsSavedNextUnlockedAndNextLoads()
	{
		Level();
		RunToTheEnd();
		Assert.True(Game.reachFinish);
		Assert.InRange(Game.levelCompleteTime, 10f, 20f);
		Assert.Equal(40, Game.blueStoneCount);
		Assert.Equal(3, Game.medallionCount);
		Assert.Contains("01:00 | 40 | 3", Texts());	// the level's targets
		Assert.True(Active("Star_1") && Active("Star_2") && Active("Star_3") && Active("ThreeStars"));
		Assert.True(Active("Home") && Active("Restart") && Active("Next"));
		Assert.False(Active("Continue"));
		Assert.Equal(3, GetSaveData.LevelStar("Level_1"));
		Assert.Equal(1, Prefs("Level_2_Unlock"));
		Assert.Contains(Host.Logs, l => l.StartsWith("Statistics: “第1章第1关”3星过关 UUID_84"));
		Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);	// faded out at the finish

		Tap("Next", 2f);
		Assert.Equal("Level_2", Application.loadedLevelName);
		Assert.Equal(2, Game.levelId);
		Assert.Equal("GamePanel", Open());
	}

	[Fact]
	public void Objectives_AgainstTheLevelsData()
	{
		// Level 2 asks for 44 stones (the run holds 40): time and medallions only.
		Level(2);
		RunToTheEnd();
		Assert.True(ObjectiveManager.Instance.objective_1_Success);
		Assert.False(ObjectiveManager.Instance.objective_2_Success);
		Assert.True(ObjectiveManager.Instance.objective_3_Success);
		Assert.Equal(2, GetSaveData.LevelStar("Level_2"));
		Assert.True(Active("Star_2") && !Active("Star_3"));

		// Level 4 (69 s, 52 stones): standing on the stop button past the time leaves the medallions'
		// star only, and a star won before is kept.
		Level(4, () => PlayerPrefs.SetInt("Level_4_Objective_2_Success", 1));
		Press();
		RunTo(PitStart - 2);
		Press();
		RunTo(PitEnd + 2);
		Host.PointerDown(Find("StopButton"));
		Host.Run(70f);
		Assert.Equal(0f, Player.GetComponent<PlayerMotor>().speed);
		Host.PointerUp(Find("StopButton"));
		RunTo(FinishX);
		Host.Run(5f);
		Assert.Equal("EndPanel", Open());
		Assert.False(ObjectiveManager.Instance.objective_1_Success);
		Assert.False(ObjectiveManager.Instance.objective_2_Success);
		Assert.True(ObjectiveManager.Instance.objective_3_Success);
		Assert.Equal(0, Prefs("Level_4_Objective_1_Success"));
		Assert.Equal(2, GetSaveData.LevelStar("Level_4"));
	}

	[Fact]
	public void Unlocking_NextLevel_ChapterKeyOrTheStarsStillNeeded()
	{
		// Level 5 closes chapter 1: no plain unlock, the chapter's key opens level 6.
		Level(5, () => Unlock(4));
		RunToTheEnd();
		Host.Run(1f);
		Assert.True(Active("ChapterKey"));
		Assert.Equal(1, Prefs("Level_6_Unlock"));
		Assert.Equal(2, EndPanel.nextBigLevelText);
		Assert.True(Active("Next"));

		// Level 10 with too few stars for chapter 2: the locked key tells the stars needed, no Next.
		Level(10, () => Unlock(9));
		RunToTheEnd();
		Host.Run(2f);
		Assert.True(Active("ChapterLocked"));
		Assert.False(Active("ChapterKey"));
		Assert.Equal(0, Prefs("Level_11_Unlock"));
		Assert.False(Active("Next"));
		Assert.True(Active("NextLocked"));
		Assert.Contains("2/20", Find("StarsNeeded").GetComponent<Text>().text);
	}

	[Fact]
	public void J27_Transitions_IrisMaskAndScreenWipe()
	{
		Start(null, 1f);
		Host.LoadScene("Level_1");
		Host.Step();
		MaskCanvas iris = Object.FindObjectOfType<MaskCanvas>();
		Assert.True(iris.rotateDirection);
		Camera wipe = GameObject.FindWithTag("WipeCamera").camera;
		Assert.Equal("WipeCameraObjects", wipe.transform.parent.name);
		Assert.NotNull(GameObject.Find("WipeShape"));
		Host.Run(1.2f);
		Assert.True(iris == null);
		Assert.Null(GameObject.Find("WipeShape"));
		Assert.False(wipe.enabled);
		Assert.True(Camera.main.enabled);

		// Leaving: the iris closes, the wipe shrinks onto the wipe camera, then the scene loads.
		Press();
		Tap("Pause", 0.5f);
		Tap("Restart", 0.3f);
		Assert.False(Object.FindObjectOfType<MaskCanvas>().rotateDirection);
		Assert.Equal(Camera.main.transform, GameObject.Find("WipeShape").transform.parent);
		Host.Run(1f);
		Assert.Equal(0f, Game.passedTime);
		Assert.False(Game.levelHasStarted);
	}

	[Fact]
	public void J28_AdsAndStatistics_PauseAndDeathThroughTheSdk()
	{
		Level();
		Press();
		Tap("Pause", 1f);
		Assert.Contains("Ad: pop", Host.Logs);
		Assert.Contains("Statistics: 游戏中点击“暂停”的次数 UUID_245", Host.Logs);
		Assert.True(Host.Click(Find("Continue")));
		Host.Run(2f);
		Assert.Contains("Statistics: 暂停后点击“继续游戏”的次数 UUID_246", Host.Logs);
		FallIntoPit();
		Assert.Contains("Statistics: 摔死的次数 UUID_258", Host.Logs);
	}

	[Fact]
	public void J29_Items_DoubleCoinAndShieldByTheirFlags()
	{
		Level();
		ItemManager items = ItemManager.instance;
		items.ItemStaticJudge("DoubleCoinKay");
		Assert.Equal(1, Game.blueStoneCount);
		Host.PressGui("开启DouGold");
		Host.Step();
		items.ItemStaticJudge("DoubleCoinKay");
		Assert.Equal(3, Game.blueStoneCount);
		Host.PressGui("开启Shield");
		Host.Step();
		Assert.Equal(ItemManager.ShieldType.Shield, items.mShieldType);
		items.ItemStaticJudge("ShieldKay");
		Assert.Equal(ItemManager.ShieldType.CloseShield, items.mShieldType);	// one use

		// With the item flags off, the double coin counts one and the shield does not open.
		Level(1, () => { PlayerPrefs.SetString("ItemSwitchTag1", "0"); PlayerPrefs.SetString("ItemSwitchTag2", "0"); });
		items = ItemManager.instance;
		Host.PressGui("开启DouGold");
		Host.PressGui("开启Shield");
		Host.Step();
		items.ItemStaticJudge("DoubleCoinKay");
		items.ItemStaticJudge("ShieldKay");
		Assert.Equal(1, Game.blueStoneCount);
		Assert.Equal(ItemManager.ShieldType.CloseShield, items.mShieldType);

		// The shield follows its own flag alone.
		Level(1, () => { PlayerPrefs.SetString("ItemSwitchTag1", "0"); PlayerPrefs.SetString("ItemSwitchTag2", "1"); });
		Host.PressGui("开启Shield");
		Host.Step();
		ItemManager.instance.ItemStaticJudge("ShieldKay");
		Assert.Equal(ItemManager.ShieldType.CloseShield, ItemManager.instance.mShieldType);
	}
}
