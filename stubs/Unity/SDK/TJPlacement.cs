// Stand-in for the Tapjoy SDK's TJPlacement: an ad placement whose content is ready once requested; showing it plays the
// video to its end, raising Tapjoy's video start and then complete events.
namespace TapjoyUnity
{
	public class TJPlacement
	{
		bool contentReady;

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement();
		}

		public void RequestContent()
		{
			contentReady = true;
		}

		public bool IsContentReady()
		{
			return contentReady;
		}

		public void ShowContent()
		{
			Tapjoy.PlayVideo();
		}
	}
}
