// Shared setup of the tests: a fresh world with its own data folder, started as the player starts it.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public static class TestWorld
{
	// A new data folder (no saved progress) for one test.
	public static string NewData()
	{
		string path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	// Host.Reset, the scenes registered and "Loading" loaded (Scenes.Start), then seconds of frames.
	public static string Start(string data = null, float seconds = 2f)
	{
		data = data ?? NewData();
		Example.Scenes.Start(data);
		Host.Run(seconds);
		return data;
	}

	// The active object of that name, the open dialog's first.
	public static GameObject Find(string name)
	{
		return Example.Program.Find(name);
	}

	// A click on the named object, then the frames of the dialogs' fades.
	public static void Tap(string name, float seconds = 0.5f)
	{
		Assert.True(Host.Click(Find(name)), "nothing to tap named " + name);
		Host.Run(seconds);
	}

	// A press on an on-screen button that acts on press (jump, stop): down, a frame, up, a frame.
	public static void Press(string name = "JumpButton")
	{
		Assert.True(Host.PointerDown(Find(name)), "nothing to press named " + name);
		Host.Step();
		Host.PointerUp(Find(name));
		Host.Step();
	}

	// Frames until done, failing past that many seconds.
	public static void Until(Func<bool> done, float seconds = 10f, [CallerArgumentExpression("done")] string what = null)
	{
		for (float t = 0; !done(); t += Host.FrameStep)
		{
			Assert.True(t < seconds, "never: " + what);
			Host.Step();
		}
	}

	public static void Unlock(int levels)
	{
		for (int i = 1; i <= levels; i++) PlayerPrefs.SetInt("Level_" + i + "_Unlock", 1);
	}

	public static AudioClip Clip(string name)
	{
		return AudioClip.Create(name, 88200, 1, 44100, false);
	}

	public static void Key(KeyCode key, float seconds = 0.5f)
	{
		Host.PressKey(key);
		Host.Run(seconds);
	}

	// The open dialogs (the mask aside), by prefab name.
	public static string Open()
	{
		return string.Join(", ", Host.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BaseDialog>())
			.Where(d => d != null && d.dialogType != UGUIManager.DialogType.MaskCanvas).Select(d => d.name.Replace("(Clone)", "")));
	}

	// The texts of the active Text components.
	public static string Texts()
	{
		return string.Join(" | ", Host.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<UnityEngine.UI.Text>())
			.Where(t => t != null && t.enabled).Select(t => t.text));
	}

	// The clips that sound now (the menu's music and sounds play through AudioManager).
	public static string[] Playing()
	{
		return UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.clip != null).Select(a => a.clip.name).ToArray();
	}
}
