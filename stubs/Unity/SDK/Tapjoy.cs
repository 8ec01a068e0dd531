// Stand-in for the Tapjoy SDK's Tapjoy class: never connected; tracking calls are accepted and do nothing, and no
// video event is ever raised.
namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public delegate void OnVideoStartHandler();

		public delegate void OnVideoCompleteHandler();

		public delegate void OnVideoErrorHandler(string errorMessage);

		public static event OnVideoStartHandler OnVideoStart;

		public static event OnVideoCompleteHandler OnVideoComplete;

		public static event OnVideoErrorHandler OnVideoError;

		public static bool IsConnected
		{
			get { return false; }
		}

		public static void TrackPurchase(string productId, string currencyCode, double productPrice, string campaignId)
		{
		}

		public static void TrackEvent(string category, string name, long value)
		{
		}

		public static void SetUserLevel(int userLevel)
		{
		}
	}
}
