// Stand-in for the Tapjoy SDK's Tapjoy class: connected (the SDK connects itself at start); tracking calls are accepted and
// do nothing; a placement's video shown raises the video start event, then the complete event.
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
			get { return true; }
		}

		internal static void PlayVideo()
		{
			if (OnVideoStart != null) OnVideoStart();
			if (OnVideoComplete != null) OnVideoComplete();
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
