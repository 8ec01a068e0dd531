/*
 * Chooses between reloading a failed web view and giving up with an alert.
 */
using LANNEZO.WebView;

/// <summary>
/// WebViewの共通処理。
/// </summary>
public static class WebViewUtility
{
	/// <summary>
	/// 読み込みに失敗したWebViewを、5回まで読み込み直す。それでも失敗したら表示失敗を知らせる。
	/// </summary>
	public static void Retry(VFWebViewOperation webViewOperation, int retryCount)
	{
		// The caller supplies and raises the count, and a count of 6 or more shows the alert.
		if (retryCount <= 5)
		{
			webViewOperation.Reload();
		}
		else
		{
			PopupBuildHelper.CreateCommonAlertPopup(Message.WebViewDisplayFailed);
		}
	}
}
