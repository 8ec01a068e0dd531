// Stand-in for UnityEngine.SystemInfo: fixed answers for a phone.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 2048; } }
	}
}
