// Jobs J25 (intro), J26 (ending) and J30 (level-design helpers) through the game's own classes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestWorld;

/// <summary>
/// Each test builds its own world, either through Start with a fresh data folder or through
/// Host.Reset, so no saved progress carries between them.
/// </summary>
public class StoryTests
{
	// Counts the scene loads, as an object kept across loads hears them.
	class LoadCounter : MonoBehaviour
	{
		public List<string> loads = new List<string>();
		/// <summary>
		/// Fires once for each scene load after the counter exists and appends that scene's name.
		/// </summary>
		void OnLevelWasLoaded(int index) { loads.Add(Application.loadedLevelName); }
	}

	/// <summary>
	/// Returns the counter's own list, which keeps growing as scenes load; DontDestroyOnLoad keeps
	/// the counter alive through those loads, and loads before the call are not counted.
	/// </summary>
	static List<string> CountLoads()
	{
		GameObject go = new GameObject("LoadCounter");
		Object.DontDestroyOnLoad(go);
		return go.AddComponent<LoadCounter>().loads;
	}

	[Fact]
	public void J25_Intro_StoryInChosenLanguage_EscapeLoadsLevel1Once()
	{
		Start();
		Tap("Options");
		Tap("Language");
		Tap("Back");
		Tap("Start");
		// With fresh data HasSeenIntro is 0, so choosing Level_1 opens the Intro scene instead;
		// the 1.5 seconds cover that load.
		Tap("Level_1", 1.5f);
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.Contains("IntroTheme", Playing());
		Host.Run(2f);
		// The one Language tap has switched the story away from its default text, so the text
		// checked here is the chosen language's.
		Assert.Contains("蓝色宝石", Find("StoryText").GetComponent<Text>().text);
		Assert.False(Find("WipeCamera(Clone)").GetComponent<Camera>().enabled); // the wipe has grown to the main camera
		Assert.True(Camera.main.enabled);
		// While the intro plays, the flag is still unset; it only turns to 1 once level 1 is
		// loaded.
		Assert.Equal(0, PlayerPrefs.GetInt("HasSeenIntro", 0));

		// Escape, the Joy Y button and the animation's LoadFirstLevel message are three ways to
		// leave the intro; the list proves that together they load Level_1 exactly once.
		List<string> loads = CountLoads();
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Host.PressButton("Joy Y");
		Host.Step();
		Find("IntroAnimation").SendMessage("LoadFirstLevel");
		Host.Run(3f);
		Assert.Equal(new[] { "Level_1" }, loads);
		Assert.Equal(1, PlayerPrefs.GetInt("HasSeenIntro", 0));
	}

	[Fact]
	public void Intro_PlaysItsStoryToTheEnd_ThenLoadsLevel1()
	{
		Start();
		Host.LoadScene("Intro");
		// Seven seconds in, the second story line is showing; with the default language it is
		// English.
		Host.Run(7f);
		Assert.Equal(UILocalization.instance.Get("Story/story2"), Find("StoryText").GetComponent<Text>().text);
		Assert.StartsWith("One dark night", Find("StoryText").GetComponent<Text>().text);
		// The intro ends and loads Level_1 somewhere between 7 and 24 seconds after it starts.
		Host.Run(17f);
		Assert.Equal("Level_1", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("HasSeenIntro", 0));
	}

	[Fact]
	public void J26_Ending_AfterLevel40_BackToMainMenu_HasFinishBefore()
	{
		Start();
		Host.LoadScene("Level_40");
		Host.Run(2f);
		UGUIManager.Instance.OpenMask(UGUIManager.DialogType.MaskCanvas, false); // as EndPanel's "next"
		// After Level_40, LoadNextLevel opens TheEnd rather than another level, and it marks
		// HasFinishBefore.
		GameManager.Instance.LoadNextLevel();
		Host.Run(1.5f);
		Assert.Equal("TheEnd", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("HasFinishBefore", 0));
		Assert.Contains("EndTheme", Playing());
		// About 4.5 seconds after the load, the end text is fully opaque and the cage effect
		// plays.
		Host.Run(3f);
		Assert.Equal("Thank you for playing!", Find("EndText").GetComponent<Text>().text);
		Assert.Equal(1f, Find("EndText").GetComponent<Text>().color.a);
		Assert.True(Find("CageFX").GetComponent<ParticleSystem>().isPlaying);
		// At about 9.5 seconds the scene still shows while its music fades; by about 11 seconds
		// the main menu has loaded.
		Host.Run(5f);
		Assert.Equal("TheEnd", Application.loadedLevelName);
		Assert.InRange(Find("TheEndAudioManager").GetComponent<AudioSource>().volume, 0.1f, 0.9f); // the music fades
		Host.Run(1.5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J30_LevelDesignHelpers_GizmosChildrenDebugTextStoneCount()
	{
		// No scene is loaded, so the only objects are the ones this test builds.
		Host.Reset();
		GameObject box = new GameObject("Box");
		box.transform.position = new Vector3(1, 2, 0);
		box.AddComponent<BoxCollider>().size = new Vector3(2, 4, 2);
		box.AddComponent<DrawCube>().color = GizmoColor.DrawColor.red;
		GameObject ball = new GameObject("Ball");
		ball.transform.localScale = Vector3.one * 2;
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<DrawSphere>().color = GizmoColor.DrawColor.pink;
		GameObject zone = new GameObject("Zone");
		zone.AddComponent<BoxCollider>();
		zone.AddComponent<DrawWireCube>().color = GizmoColor.DrawColor.lightBlue;
		DrawWireSphere wire = new GameObject("Wire").AddComponent<DrawWireSphere>();
		wire.radius = 3;
		wire.color = Color.cyan;
		new GameObject("Cross").AddComponent<DrawCrossLine>().globalSize = 2;

		Host.DrawGizmos();
		Assert.Empty(Gizmos.Drawn); // only in a debug build
		Host.DebugBuild = true;
		Host.DrawGizmos();
		var shapes = Gizmos.Drawn.Select(g => g.Shape).ToArray();
		// Shapes come in creation order: two per filled shape (alpha 0.45, then 0.75), two wire
		// cubes, one wire sphere and three lines for the cross.
		Assert.Equal(new[] { "Cube", "Cube", "Sphere", "Sphere", "WireCube", "WireCube", "WireSphere", "Line", "Line", "Line" }, shapes);
		Assert.Equal(new Color(1, 0, 0, 0.45f), Gizmos.Drawn[0].Color);
		Assert.Equal(new Color(1, 0, 0, 0.75f), Gizmos.Drawn[1].Color);
		Assert.Equal(new Vector3(1, 2, 0), Gizmos.Drawn[0].Center);
		Assert.Equal(new Vector3(2, 4, 2), Gizmos.Drawn[0].Size);
		Assert.Equal(new Color(1, 0.5f, 0.5f, 0.45f), Gizmos.Drawn[2].Color);
		// A default sphere collider radius of 0.5 at scale 2 gives a radius of 1.
		Assert.Equal(1f, Gizmos.Drawn[2].Radius);
		Assert.Equal(new Color(0.5f, 0.5f, 1, 0.45f), Gizmos.Drawn[4].Color);
		Assert.Equal(Color.cyan, Gizmos.Drawn[6].Color);
		Assert.Equal(3f, Gizmos.Drawn[6].Radius);
		Assert.Equal(Color.yellow, Gizmos.Drawn[7].Color);
		// The cross's globalSize of 2 gives a line from -1 to 1 on x.
		Assert.Equal(new Vector3(-1, 0, 0), Gizmos.Drawn[7].Center);
		Assert.Equal(new Vector3(1, 0, 0), Gizmos.Drawn[7].Size);

		Transform parent = new GameObject("Parent").transform;
		// Children are added as C, A, B, so the lookups below must sort them by name.
		foreach (string n in new[] { "C", "A", "B" }) new GameObject(n).transform.SetParent(parent);
		parent.Find("B").gameObject.AddComponent<BoxCollider>();
		Assert.Equal("A", parent.GetChildByName(0).name);
		Assert.Equal("A B C", string.Join(" ", parent.GetChildsByName().Select(t => t.name)));
		Assert.Equal("B", parent.GetChildByComponent("BoxCollider", 0).name);
		Assert.Single(parent.GetChildsByComponent("BoxCollider"));

		GameObject debug = new GameObject("DebugText");
		GUIText label = debug.AddComponent<GUIText>();
		debug.AddComponent<DebugText>();
		// One frame lets DebugText write its first text; each event it receives then replaces that
		// text.
		Host.Step();
		Assert.Equal("Ad is Active", label.text);
		debug.SendMessage("QueryInventoryFailedEvent", "no shop");
		Assert.Equal("Querry Error : no shop", label.text);
		debug.SendMessage("BillingSupportedEvent");
		Assert.Equal("Billing Supported", label.text);

		TotalBlueStoneCount total;
		// Objects made inside this block are prefabs, so this TotalBlueStoneCount is kept, unlike
		// the in-scene one below.
		using (Host.Prefabs())
		{
			total = new GameObject("Stones").AddComponent<TotalBlueStoneCount>();
			BlueStoneGenerator point = new GameObject("Point").AddComponent<BlueStoneGenerator>();
			BlueStoneGenerator rows = new GameObject("Rows").AddComponent<BlueStoneGenerator>();
			BlueStoneGenerator row = new GameObject("Row").AddComponent<BlueStoneGenerator>();
			point.generationType = BlueStoneGenerator.GenerationType.Point;
			rows.generationType = row.generationType = BlueStoneGenerator.GenerationType.Row;
			rows.addSecondaryControl = true;
			row.blueStoneCount = 5;
			foreach (var g in new[] { point, rows, row }) g.transform.SetParent(total.transform);
		}
		total.TotalCount();
		// The Point generator gives 3, the Row with a secondary control gives 13 and the Row of 5
		// gives 5.
		Assert.Equal(3 + 13 + 5, total.totalCount);
		GameObject inScene = new GameObject("LevelStones");
		inScene.AddComponent<TotalBlueStoneCount>();
		Host.Step(2);
		// A TotalBlueStoneCount placed in a scene removes itself within two frames.
		Assert.Null(inScene.GetComponent<TotalBlueStoneCount>());
	}
}
