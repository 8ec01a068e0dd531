// Stand-in for UnityEngine.Application: an Android device whose data folder is set by the host (Player). OpenURL prints the
// URL; Quit sets a flag the host reads to stop.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "playerdata");
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static bool isQuitting { get; private set; }

		public static void Quit()
		{
			isQuitting = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}
}
