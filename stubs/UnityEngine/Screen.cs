// Stand-in for UnityEngine's Screen (plain C#, no engine): a fixed size the host may change.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}
}
