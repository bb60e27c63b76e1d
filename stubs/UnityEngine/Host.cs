// Stand-in for what Unity's player and editor do around the scripts (plain C#, no engine): reset, scenes, frames, input, pointer events, logs.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameStep = 1f / 30f;
		public static readonly List<string> Logs = new List<string>();
		public static bool DebugBuild;
		public static bool QuitCalled;

		// Ends the world as a quit does (OnDisable/OnDestroy); PlayerPrefs are read back from dataPath (a new temp folder when null).
		public static void Reset(string dataPath = null)
		{
			Loop.Reset();
			Input.Reset();
			Logs.Clear();
			Gizmos.Drawn.Clear();
			QuitCalled = DebugBuild = false;
			Time.timeScale = 1f;
			Random.seed = 0;
			if (dataPath == null)
			{
				dataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(dataPath);
			}
			Application.persistentDataPath = dataPath;
			PlayerPrefs.Load();
		}

		public static void RegisterScene(string name, int index, Action build)
		{
			Loop.Scenes[name] = (name, index, build);
		}

		// Loads the scene and steps one frame, after which it is built and awake.
		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
			Step();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
				Loop.Frame();
		}

		// Steps until that much unscaled time has passed.
		public static void Run(float seconds)
		{
			Step((int)Math.Ceiling(seconds / FrameStep - 1e-4));
		}

		// Objects made inside the using block are prefabs: no callbacks, not found, kept across loads.
		public static IDisposable Prefabs()
		{
			Loop.PrefabDepth++;
			return new PrefabScope();
		}

		sealed class PrefabScope : IDisposable
		{
			bool _done;

			public void Dispose()
			{
				if (!_done)
					Loop.PrefabDepth--;
				_done = true;
			}
		}

		public static string DumpPrefs()
		{
			return PlayerPrefs.Dump();
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in Loop.Objects.ToArray())
				if (!go._destroyed)
					yield return go;
		}

		// Input for the next frame.
		public static void PressKey(KeyCode key) { Input.Press(key); }
		public static void PressButton(string name) { Input.Press(name); }
		public static void PressGui(string label) { Input.NextGuiPressed.Add(label); }

		public static void SetMouse(Vector3 position, bool held)
		{
			Input.Mouse = position;
			Input.Press(0, held);
		}

		// Pointer events, delivered at once to the object's enabled handlers; false when it had none.
		public static bool Click(GameObject go) { return Pointer<IPointerClickHandler>(go, (h, e) => h.OnPointerClick(e)); }
		public static bool PointerDown(GameObject go) { return Pointer<IPointerDownHandler>(go, (h, e) => h.OnPointerDown(e)); }
		public static bool PointerUp(GameObject go) { return Pointer<IPointerUpHandler>(go, (h, e) => h.OnPointerUp(e)); }

		static bool Pointer<T>(GameObject go, Action<T, PointerEventData> send) where T : class
		{
			if (go == null || !go.activeInHierarchy)
				return false;
			bool any = false;
			foreach (Component c in go._components.ToArray())
				if (c is T handler && !c._destroyed && (!(c is Behaviour b) || b.enabled))
				{
					any = true;
					try
					{
						send(handler, new PointerEventData());
					}
					catch (Exception e)
					{
						Loop.LogException(e);
					}
				}
			return any;
		}

		public static void DrawGizmos()
		{
			Gizmos.Drawn.Clear();
			foreach (MonoBehaviour mb in Loop.Behaviours.ToArray())
				if (!mb._destroyed && mb.gameObject.activeInHierarchy)
				{
					Loop.Call(mb, mb.messages.OnDrawGizmos);
					Loop.Call(mb, mb.messages.OnDrawGizmosSelected);
				}
		}
	}
}
