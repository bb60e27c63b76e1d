// Stand-in for UnityEngine's Debug (plain C#, no engine): messages go to the console and Host.Logs.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return Host.DebugBuild; } }

		public static void Log(object message) { Write(null, message); }
		public static void LogError(object message) { Write("Error", message); }

		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		// Host.Logs gets "text" for Log, "Error: text" for LogError.
		internal static void Write(string level, object message)
		{
			string text = (level == null ? "" : level + ": ") + (message == null ? "Null" : message.ToString());
			Host.Logs.Add(text);
			(level == "Error" ? Console.Error : Console.Out).WriteLine(text);
		}
	}
}
