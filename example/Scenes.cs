// The host's scenes: what Unity's scene files hold, built in code from the game's own components,
// with blank placeholders for art. Each builder holds only the objects that the scripts find,
// reference or need for the jobs.
using System;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		// Resets the engine, registers the scenes and loads the first one, as the player does at launch.
		public static void Start(string dataPath)
		{
			Host.Reset(dataPath);
			Host.RegisterScene("Loading", 0, Loading);
			Host.RegisterScene("MainMenu", 1, MainMenu);
			for (int n = 1; n <= 40; n++) Host.RegisterScene("Level_" + n, n + 2, Level);
			Host.RegisterScene("Intro", 2, Intro);
			Host.RegisterScene("TheEnd", 43, TheEnd);
			Host.LoadScene("Loading");
		}

		static void Loading()
		{
			Camera("Main Camera", "MainCamera");
			Camera("WipeCamera", "WipeCamera");
			GameObject manager = Go("LoadingManager");
			manager.AddComponent<LoadingManager>();
			manager.AddComponent<QualityManager>();
			manager.AddComponent<WipeManagerLoading>();
			Go("LoadingShowAdManager").AddComponent<LoadingShowAdManager>();
		}

		// A new object, under the parent when one is given.
		static GameObject Go(string name, Transform parent = null, string tag = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent);
			if (tag != null) go.tag = tag;
			return go;
		}

		static Camera Camera(string name, string tag)
		{
			return Go(name, null, tag).AddComponent<Camera>();
		}

		// A placeholder clip shipped under Resources/SFX.
		static AudioClip Clip(string name)
		{
			return Resources.Load("SFX/" + name) as AudioClip;
		}
	}
}
