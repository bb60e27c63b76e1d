// Stand-in for UnityEngine's Time (plain C#, no engine): a fixed frame step (Host.FrameStep), scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		static float _timeScale = 1f;

		public static float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = value < 0f ? 0f : value; }
		}

		public static float deltaTime { get { return Host.FrameStep * _timeScale; } }
		public static float unscaledDeltaTime { get { return Host.FrameStep; } }
		public static float time { get { return (float)Loop.Now; } }
		public static float realtimeSinceStartup { get { return (float)Loop.RealNow; } }
		public static int frameCount { get { return Loop.FrameCount; } }
	}
}
