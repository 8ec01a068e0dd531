// Stand-in for UnityEngine.Handheld: a phone without vibration motor or activity indicator to show.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate()
		{
		}

		public static void StartActivityIndicator()
		{
		}

		public static void StopActivityIndicator()
		{
		}
	}
}
