// Stand-in for the Tapjoy SDK's TJPlacement: an ad placement that never has content.
namespace TapjoyUnity
{
	public class TJPlacement
	{
		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement();
		}

		public void RequestContent()
		{
		}

		public bool IsContentReady()
		{
			return false;
		}

		public void ShowContent()
		{
		}
	}
}
