/*
 * Reports purchases and funnel events to Tapjoy, with purchases always in JPY. TrackEvent sends
 * the registration step as the event value and also sets that step as the user level.
 */
using TapjoyUnity;

public static class FiveRocksSettings
{
	public enum Category {
		PlayChart,
		ToStoreFromBirgain,
		ToStoreFromEndInfo,
		ToStoreFromPopular,
	}
	
	public static bool IsFiveRocks {
		get { return true; }
	}
	
	private static string FiveRocksCurrency {
		get { return "JPY"; }
	}

	public static void Purchase(string product_id, int price) {
		Tapjoy.TrackPurchase (product_id, FiveRocksCurrency, price, null);
	}
	
	public static void TrackEvent(Category category, string name, UStatusRegStep step) {
		Tapjoy.TrackEvent (category.ToString(),name, (int)step);
		Tapjoy.SetUserLevel ((int)step);
	}
}
