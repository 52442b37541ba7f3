// Stand-in for Unity's UnityEngine.Mathf and UnityEngine.Random: plain, only what src/ uses.
namespace UnityEngine
{
	public static class Mathf
	{
		public static int RoundToInt(float f) => (int)System.Math.Round(f);
		public static int FloorToInt(float f) => (int)System.Math.Floor(f);
		public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
	}

	public static class Random
	{
		static readonly System.Random s_random = new System.Random();

		// max exclusive, as Unity's int Range
		public static int Range(int min, int max) => max <= min ? min : s_random.Next(min, max);
		// max inclusive, as Unity's float Range
		public static float Range(float min, float max) => min + (float)s_random.NextDouble() * (max - min);
	}
}
