// Stand-in for UnityEngine's Application, SystemInfo and QualitySettings (plain C#, no engine): an Android phone, scenes by name/index, recorded quit, logged URLs.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get { return Loop.LoadedLevelName; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string persistentDataPath { get; internal set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");

		// Case-insensitive lookup; the load happens at the end of the frame.
		public static void LoadLevel(string name)
		{
			Loop.LoadLevel(name);
		}

		public static void LoadLevel(int index)
		{
			Loop.LoadLevel(index);
		}

		public static void Quit()
		{
			Host.QuitCalled = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		Android = 11
	}

	public static class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}

	public static class QualitySettings
	{
		// Nothing to change without a renderer.
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
		}
	}
}
