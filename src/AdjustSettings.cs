/*
 * Sends Adjust SDK events. Each Track method passes one fixed event token to AdjustSend.
 * AdjustSend tags the event with the same five callback parameters: platform, contents id, user
 * id, device vid and the token itself. AdjustPurchaseSend builds the same event, adds revenue in
 * JPY and also sends the raw price string. TrackEventFirstPurchase is the only method that keeps
 * state between calls, through a stored UserPrefs flag.
 */
using LANNEZO.Core;

public static class AdjustSettings
{
	private const string AppliEventCurrency = "JPY";
	private const string AppliInstallToken = "ADJUST_INSTALL_EVENT_TOKEN";
	private const string AppliStartToken = "ADJUST_START_EVENT_TOKEN";
	private const string TutorialEnd = "ADJUST_TUTORIAL_END_EVENT_TOKEN";
	private const string FirstPurchase = "ADJUST_FIRST_PURCHASE_EVENT_TOKEN";
	
	/// <summary>
	/// アプリをインストールすると発行するイベント。起動時に一度だけ呼ばれ、二度目以降は呼ばれない。
	/// </summary>
	public static void TrackEventInstall() {
		AdjustSend(AppliInstallToken);
	}
	
	/// <summary>
	/// アプリを起動すると毎回発行するイベント。
	/// </summary>
	public static void TrackEventStart() {
		AdjustSend(AppliStartToken);
	}
	
	public static void TrackEventTutorialEnd() {
		AdjustSend(TutorialEnd);
	}
	
	/// <summary>
	/// 一度でも購入した場合だけ発行するイベント。
	/// </summary>
	public static void TrackEventFirstPurchase() {
		// The flag is set only after the event is handed to Adjust. On every later call the check
		// fails, so the event is sent at most once per stored flag.
		if (!UserPrefs.IsFirstPurchase) {
			AdjustSend(FirstPurchase);
			UserPrefs.IsFirstPurchase = true;
		}
	}
	
	/// <summary>
	/// Adjustにイベントを送る。
	/// </summary>
	public static void AdjustSend(string AdjustEventToken)
	{
		var e = new com.adjust.sdk.AdjustEvent(AdjustEventToken);
		e.addCallbackParameter("platform_id", "9");
		e.addCallbackParameter("contents_id", SiteSettings.ContentsId);
		e.addCallbackParameter("dlap_uid", UserPrefs.DlapUid);
		e.addCallbackParameter("vid", VFDeviceInfo.Vid);
		e.addCallbackParameter("token", AdjustEventToken);
		
		com.adjust.sdk.Adjust.trackEvent(e);
	}
	
	/// <summary>
	/// Adjustに課金イベントを送る。
	/// </summary>
	public static void AdjustPurchaseSend(string AdjustEventToken, string AdjustEventPrice)
	{
		var e = new com.adjust.sdk.AdjustEvent(AdjustEventToken);
		// double.Parse throws FormatException on a non-numeric price before any event is tracked.
		// The same string is also sent unchanged as the price callback parameter.
		e.setRevenue(double.Parse(AdjustEventPrice), AppliEventCurrency);
		e.addCallbackParameter("platform_id", "9");
		e.addCallbackParameter("contents_id", SiteSettings.ContentsId);
		e.addCallbackParameter("dlap_uid", UserPrefs.DlapUid);
		e.addCallbackParameter("vid", VFDeviceInfo.Vid);
		e.addCallbackParameter("token", AdjustEventToken);
        e.addCallbackParameter("price", AdjustEventPrice);
		
		com.adjust.sdk.Adjust.trackEvent(e);
	}
}
