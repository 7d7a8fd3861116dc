// Stand-in for UnityEngine.Random: Range(int, int) excludes the maximum, Range(float, float) includes it.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_random = new System.Random();
		public static void InitState(int seed) { s_random = new System.Random(seed); }
		public static int Range(int min, int max) { return min < max ? s_random.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)(s_random.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	}
}
