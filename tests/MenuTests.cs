// Jobs J1-J12 (the main menu) through the game's own classes in the start's scenes, and the rules they rest on.
using System;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using SGZPJBInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestWorld;

public class MenuTests
{
	/// <summary>
	/// A tile counts as lit when its Image's material has any name but "Gray". Any other material
	/// passes, not only one particular lit material.
	/// </summary>
	static bool Lit(string tile)
	{
		return Find(tile).GetComponent<Image>().material.name != "Gray";
	}

	/// <summary>
	/// The default of -1 tells a key that was never written, or was deleted, apart from one stored
	/// as 0. J9 needs this to tell deleted progress keys apart from introLevelIntoFist, which is
	/// written back as 0.
	/// </summary>
	static int Prefs(string key)
	{
		return PlayerPrefs.GetInt(key, -1);
	}

	/// <summary>
	/// Writes one success key per objective, from 1 up to stars. Stars(1, 2) sets
	/// Level_1_Objective_1_Success and Level_1_Objective_2_Success to 1, and a stars value of 0
	/// writes nothing.
	/// </summary>
	static void Stars(int level, int stars)
	{
		for (int k = 1; k <= stars; k++) PlayerPrefs.SetInt("Level_" + level + "_Objective_" + k + "_Success", 1);
	}

	// The SDK reports a purchase: only a test does this, the stand-in's billing never pays.
	static void BuySucceeds()
	{
		// Reads the non-public static delegate through reflection and invokes it on the test's own
		// thread. The success handler therefore runs at once, before the caller's next step.
		var success = (Action)typeof(UnityHelper).GetField("OnBuyCharacterSuccess", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		success();
	}

	[Fact]
	public void J1_Boot_LoadingLoadsMainMenu()
	{
		Example.Scenes.Start(NewData());
		Assert.Equal("Loading", Application.loadedLevelName);
		// Half a second of simulated time must be enough for Loading to hand over to MainMenu.
		Host.Run(0.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J2_MainMenuOpens_StartPanelMusicStatistics()
	{
		Start();
		Assert.Equal("StartPanel", Open());
		Assert.Contains(Host.Logs, l => l.StartsWith("Statistics: 打开游戏主界面"));
		Assert.Contains("MenuTheme", Playing());
		// The menu's start writes MaxBlueStoneCount itself, so a positive value shows that it ran.
		Assert.True(Prefs("MaxBlueStoneCount") > 0);
		// The 0.1 s wait lets the tap's Button sound show in Playing() next to the theme.
		Tap("Options", 0.1f);
		Assert.Contains("Button", Playing());
	}

	[Fact]
	public void J3_DialogNavigation_SettingsBackEscapeExitQuit()
	{
		Start();
		Tap("Options");
		Assert.Equal("SettingPanel", Open());
		// Escape inside a dialog goes back to StartPanel, while Escape on StartPanel opens
		// ExitPanel, so the order of these presses decides which panel is checked.
		Key(KeyCode.Escape);
		Assert.Equal("StartPanel", Open());
		Tap("Options");
		Tap("Back");
		Assert.Equal("StartPanel", Open());
		Key(KeyCode.Escape);
		Assert.Equal("ExitPanel", Open());
		Tap("No");
		Assert.Equal("StartPanel", Open());
		Key(KeyCode.Escape);
		Tap("Yes");
		Assert.True(Host.QuitCalled);
	}

	[Fact]
	public void Escape_OnJd_ExitsThroughTheSdk()
	{
		Start();
		// The platform type is a static shared by every test, so the finally sets it back even
		// when an assert fails.
		UnityHelper.Current_PlatformType = "JD";
		try
		{
			Key(KeyCode.Escape);
			Assert.True(Host.QuitCalled);
		}
		finally { UnityHelper.Current_PlatformType = ""; }
	}

	[Fact]
	public void J4_LevelSelectByPages_SwipeTitlesDotsAndTiles()
	{
		Start();
		Tap("Start");
		Assert.Equal("GatePanel", Open());
		Assert.Contains("CANYON", Texts());
		Assert.Equal("DotOn", Find("Dot_1").GetComponent<Image>().sprite.name);
		Assert.NotNull(Find("Level_5"));

		// Press at x 900 and release at x 300 one frame later. This 600-pixel drag to the left
		// turns to the second page, scrollIndex 1.
		Host.SetMouse(new Vector3(900, 360, 0), true);
		Host.Step();
		Host.SetMouse(new Vector3(300, 360, 0), false);
		Host.Run(1f);
		Assert.Equal(1, ScrollGate.scrollIndex);
		Assert.Equal("DotOn", Find("Dot_2").GetComponent<Image>().sprite.name);
		Assert.NotNull(Find("Level_10"));
		// Find returns null for Level_1 once the first page's tiles are no longer active.
		Assert.Null(Find("Level_1"));
		Assert.True(Find("Corner").activeSelf);
	}

	[Fact]
	public void LevelTiles_LitByFlagOrLevel1_LockedErrs_LitLoadsIntroFirstThenLevel()
	{
		string data = Start();
		// Level 1 has no unlock key yet its tile is lit, while Level 3 is lit only through the
		// flag written next.
		Assert.Equal(-1, Prefs("Level_1_Unlock"));
		PlayerPrefs.SetInt("Level_3_Unlock", 1);
		Stars(1, 2);
		Tap("Start");
		Assert.True(Lit("Level_1"));
		Assert.False(Lit("Level_2"));
		Assert.True(Lit("Level_3"));
		// The two stars written for level 1 show as two Star_ children of its tile.
		Assert.Equal(2, Find("Level_1").GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("Star_")));
		// A locked tile plays the error sound, and two seconds later the scene is still MainMenu,
		// so nothing loaded.
		Tap("Level_2", 0.1f);
		Assert.Contains("ButtonError", Playing());
		Host.Run(2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Tap("Level_1", 1.5f);
		Assert.Equal("Intro", Application.loadedLevelName);
		// Start(data) restarts with the same data, and this time the tap loads Level_1 itself, so
		// the first visit's record outlives the restart.
		Start(data);
		Tap("Start");
		Tap("Level_1", 1.5f);
		Assert.Equal("Level_1", Application.loadedLevelName);
	}

	[Fact]
	public void J5_LevelSelectByChapters_ChapterTilesAndStars()
	{
		Start();
		Unlock(12);
		Stars(1, 3);
		Stars(11, 1);
		Tap("Start");
		// With 12 levels unlocked two chapter locks stay active;
		// Chapters_AllOpenFrom30UnlockedLevels shows 30 levels clear them all.
		Assert.Equal(2, Host.SceneObjects().Count(g => g.name == "ChapterLock" && g.activeInHierarchy));
		// Chapter 1 shows 3, only level 1's objectives; level 11's star is counted in chapter 2.
		Assert.Equal("3", Find("Chapter_1").GetComponentInChildren<UIBigGateStarNum>().GetComponent<Text>().text);

		Tap("Chapter_3", 0.1f);
		Assert.Contains("ButtonError", Playing());
		Assert.Equal("GatePanel", Open());
		Tap("Chapter_2");
		Assert.Equal("SelectGatePanel", Open());
		// Inside chapter 2, levels 11 and 12 are open and 13 is locked, matching Unlock(12).
		Assert.False(Find("Level_11").transform.Find("Lock").gameObject.activeSelf);
		Assert.False(Find("Level_12").transform.Find("Lock").gameObject.activeSelf);
		Assert.True(Find("Level_13").transform.Find("Lock").gameObject.activeSelf);
		Assert.NotNull(Find("Level_20"));
		// Escape on SelectGatePanel goes back one step, to GatePanel rather than StartPanel.
		Key(KeyCode.Escape);
		Assert.Equal("GatePanel", Open());
	}

	[Fact]
	public void Chapters_AllOpenFrom30UnlockedLevels()
	{
		Start();
		Unlock(30);
		Tap("Start");
		Assert.Equal(0, Host.SceneObjects().Count(g => g.name == "ChapterLock" && g.activeInHierarchy));
	}

	[Fact]
	public void J6_CharacterSelectAndPurchase_UnpaidUnlocksNothing()
	{
		string data = Start();
		Tap("Player2", 1.5f);
		Assert.Equal("Player2", GameManager.SelectModel);
		Assert.NotNull(Find("Lock"));
		Tap("Start");
		// Start with a locked character opens BuyWarning over StartPanel instead of the level
		// select.
		Assert.NotNull(Find("BuyWarning"));
		Assert.Equal("StartPanel", Open());
		Tap("Buy", 1f);
		Assert.Contains(Host.Logs, l => l.StartsWith("Billing: com.alvara.manuganu2.item2"));
		// Buy logs the billing request, but the item's key reads 0 until the success handler runs.
		Assert.Equal(0, PlayerPrefs.GetInt("com.alvara.manuganu2.item2"));
		Tap("Cancel");
		Assert.Null(Find("BuyWarning"));

		Start(data);
		// The character choice survives the restart; Player1 has no Lock, so Start goes on to
		// GatePanel.
		Assert.Equal("Player2", GameManager.SelectModel);
		Tap("Player1", 1.5f);
		Assert.Equal("Player1", GameManager.SelectModel);
		Assert.Null(Find("Lock"));
		Tap("Start");
		Assert.Equal("GatePanel", Open());
	}

	[Fact]
	public void Purchase_SdkSuccess_UnlocksPlayer2WithConfetti()
	{
		Start();
		Tap("Player2", 1.5f);
		Tap("Lock");
		Assert.NotNull(Find("BuyWarning"));
		// The success callback fires while BuyWarning is open. After 1.5 s the item key is 1, the
		// warning and lock are gone and two particle systems play.
		BuySucceeds();
		Host.Run(1.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("com.alvara.manuganu2.item2"));
		Assert.Null(Find("BuyWarning"));
		Assert.Null(Find("Lock"));
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Count(p => p.isPlaying));
		Tap("Start");
		Assert.Equal("GatePanel", Open());
	}

	[Fact]
	public void J8_Language_SwitchRefreshesTextsAndIsKept()
	{
		string data = Start();
		Assert.Contains("Play", Texts());
		Assert.Equal("English1", Host.SceneObjects().Single(g => g.name == "Locallized").GetComponent<Text>().text);
		Tap("Options");
		Assert.Contains("Settings", Texts());
		// One tap switches from English to zh_cn, and a second tap switches back, so the button
		// toggles between the two.
		Tap("Language");
		Assert.Equal("zh_cn", UILocalization.instance.currentLanguage);
		Assert.Contains("设置", Texts());
		Assert.Equal("China", Find("Language").GetComponent<Image>().sprite.name);

		Start(data);
		// After the restart the chosen language is kept, along with its font size of 55 on Start
		// and its logo sprite.
		Assert.Contains("开始", Texts());
		Assert.Equal(55, Find("Start").GetComponentInChildren<Text>().fontSize);
		Assert.Equal("LogoChinese", Find("Title").GetComponent<Image>().sprite.name);
		Tap("Options");
		Assert.Equal("China", Find("Language").GetComponent<Image>().sprite.name);
		Tap("Language");
		Assert.Equal("English", UILocalization.instance.currentLanguage);
		Assert.Contains("Settings", Texts());
	}

	[Fact]
	public void J9_ResetProgress_DeletesProgressKeysOnly()
	{
		Start();
		Unlock(3);
		Stars(2, 3);
		PlayerPrefs.SetInt("Level_2_BlueStoneCount", 40);
		PlayerPrefs.SetInt("Level_2_MedallionCount", 2);
		PlayerPrefs.SetInt("Level5Multiply_1", 1);
		PlayerPrefs.SetInt("introLevelIntoFist", 1);
		PlayerPrefs.SetInt("MuteMusic", 1);
		Tap("Options");
		Tap("Reset");
		Assert.Equal("ResetPanel", Open());
		Tap("Yes");
		Assert.Equal("StartPanel", Open());
		// Each progress key, per-level counts included, is deleted outright and reads back as -1.
		foreach (string key in new[] { "Level_1_Unlock", "Level_3_Unlock", "Level_2_Objective_3_Success", "Level_2_BlueStoneCount", "Level_2_MedallionCount", "Level5Multiply_1" })
			Assert.Equal(-1, Prefs(key));
		// introLevelIntoFist is written as 0 rather than deleted, and the MuteMusic setting keeps
		// its 1.
		Assert.Equal(0, Prefs("introLevelIntoFist"));
		Assert.Equal(1, Prefs("MuteMusic"));
		Assert.Equal(0, GetSaveData.totalStar);
	}

	[Fact]
	public void J10_GiftCode_SentAndAnsweredInvalid_RestoreFails()
	{
		Start();
		Tap("Options");
		Assert.Null(Find("Restore"));
		// Restore is inactive in the settings panel, so the test activates it itself to reach its
		// handler.
		Host.SceneObjects().Single(g => g.name == "Restore").SetActive(true);
		Tap("Restore");
		Assert.Equal("Nothing to restore, or the restore failed.", Find("RestoreDialog").GetComponentInChildren<Text>().text);
		Assert.Null(Find("RestoreWaiting"));
		Tap("Exchange");
		// A ten-character code passes the client's checks and is sent. The theory below shows that
		// empty and nine-character codes are refused before sending.
		Find("Code").GetComponent<InputField>().text = "1234567890";
		// A wait of 0 s lets Waiting be seen before the answer arrives within 0.2 s.
		Tap("Claim", 0f);
		Assert.Contains(Host.Logs, l => l == "ConvertCode: 1234567890");
		Assert.NotNull(Find("Waiting"));
		Host.Run(0.2f);
		Assert.Null(Find("Waiting"));
		Assert.Equal("Your giftcode is invalid.", Find("Message").GetComponent<Text>().text);
		// Eight seconds later the invalid-code message has given way to the prompt again.
		Host.Run(8f);
		Assert.StartsWith("Please enter Giftcode", Find("Message").GetComponent<Text>().text);
		Tap("Close");		// the window closes while its close button is enlarged: it opens at its size
		Tap("Exchange");
		Assert.Equal(Vector3.one, Find("Close").transform.localScale);
	}

	[Theory]
	[InlineData("", "Giftcode cannot be empty.")]
	[InlineData("123456789", "You entered the wrong giftcode.")]
	public void GiftCode_RefusesEmptyAndWrongLength(string code, string message)
	{
		Start();
		Tap("Options");
		Tap("Exchange");
		Find("Code").GetComponent<InputField>().text = code;
		Tap("Claim", 0.1f);
		Assert.Equal(message, Find("Message").GetComponent<Text>().text);
		// No ConvertCode log means the refused code never left the client.
		Assert.DoesNotContain(Host.Logs, l => l.StartsWith("ConvertCode"));
	}

	[Fact]
	public void J11_MoreGamesAboutCredits()
	{
		Start();
		Tap("Options");
		// On the default platform neither button is shown; with platform "IG" both appear.
		Assert.Null(Find("MoreGames"));
		Assert.Null(Find("AboutUs"));
		Tap("About");
		Assert.Equal("AboutGamePanel", Open());
		float y = Find("Credits").transform.localPosition.y;
		Host.Run(2f);
		// The credits scroll upward, so localPosition.y grows over the two seconds.
		Assert.True(Find("Credits").transform.localPosition.y > y);
		UITextMove credits = Find("Credits").GetComponent<UITextMove>();
		credits.Pause();	// held and let go twice: one scroll goes on
		credits.Play();
		credits.Play();
		// DOPause returns how many tweens it paused on the transform, so exactly 1 shows the
		// second Play started no second scroll.
		Assert.Equal(1, credits.transform.DOPause());
		Key(KeyCode.Escape);
		Assert.Equal("SettingPanel", Open());

		UnityHelper.Current_PlatformType = "IG";
		try
		{
			Start();
			Tap("Options");
			Tap("MoreGames");
			Assert.Contains("OpenURL: http://www.play.cn/", Host.Logs);
			Tap("AboutUs");
			Assert.Equal("AboutMePanel", Open());
		}
		finally { UnityHelper.Current_PlatformType = ""; }
	}

	[Fact]
	public void J12_DebugUnlocks_OpenLevelAndFullStar()
	{
		Start();
		Tap("UnlockAll");
		// UnlockAll writes an unlock key for each of levels 1 to 40, and the total comes to 120
		// stars, three per level.
		Assert.All(Enumerable.Range(1, 40), i => Assert.Equal(1, Prefs("Level_" + i + "_Unlock")));
		Assert.Equal(120, GetSaveData.totalStar);

		// DeleteAll clears every key, so the FullStar checks start from a single star on level 1.
		PlayerPrefs.DeleteAll();
		Stars(1, 1);
		Tap("Start");
		Tap("Chapter_1");
		Tap("FullStar");
		// FullStar inside chapter 1 fills only that chapter: 10 levels × 3 stars = 30, and world 2
		// stays 0.
		Assert.Equal(30, GetSaveData.world_1_TotalStar);
		Assert.Equal(0, GetSaveData.world_2_TotalStar);
		Stars(11, 1);		// the next chapter's ten levels
		Tap("FullStar");
		// The second FullStar fills chapter 2 to 30 and leaves chapter 1's 30 as it was.
		Assert.Equal(30, GetSaveData.world_2_TotalStar);
		Assert.Equal(30, GetSaveData.world_1_TotalStar);
	}
}
