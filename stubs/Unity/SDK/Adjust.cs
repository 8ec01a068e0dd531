// Stand-in for the Adjust SDK's Adjust class: accepts events and sends nothing.
namespace com.adjust.sdk
{
	public static class Adjust
	{
		public static void trackEvent(AdjustEvent adjustEvent)
		{
		}
	}
}
