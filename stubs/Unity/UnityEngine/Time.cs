// Stand-in for UnityEngine.Time: real time, advanced by PlayerLoop at each frame.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static float lastFrame;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

		internal static void NextFrame()
		{
			float now = realtimeSinceStartup;
			// Unscaled real time, unlike Unity's timeScale; zero on the first frame.
			deltaTime = frameCount == 0 ? 0f : now - lastFrame;
			time += deltaTime;
			lastFrame = now;
			frameCount++;
		}
	}
}
