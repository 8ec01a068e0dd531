// Stand-in for UnityEngine.Random.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// Never returns 1.0 here, unlike Unity's inclusive range.
		/// </summary>
		public static float value { get { return (float)random.NextDouble(); } }

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}
	}
}
