// Stand-in for UnityEngine.Screen: the site's base size, 480x854.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 854; } }
		public static bool fullScreen { get; set; } = true;
	}
}
