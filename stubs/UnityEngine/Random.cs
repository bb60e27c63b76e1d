// Stand-in for UnityEngine's Random (plain C#, no engine): a seedable generator.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random _random = new System.Random(0);

		public static int seed
		{
			set { _random = new System.Random(value); }
		}

		// Both ends included, as Unity's float Range.
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)_random.NextDouble();
		}

		// max excluded; min when the range is empty.
		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}
	}
}
