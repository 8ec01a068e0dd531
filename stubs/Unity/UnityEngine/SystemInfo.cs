// Stand-in for UnityEngine.SystemInfo: fixed answers for a phone.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 2048; } }
		public static string deviceModel { get { return "Player"; } }
		public static string deviceUniqueIdentifier { get { return "00000000000000000000000000000000"; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
	}
}
