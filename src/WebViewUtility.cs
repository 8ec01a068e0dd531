using LANNEZO.WebView;

/// <summary>
/// WebViewの共通処理。
/// </summary>
public static class WebViewUtility
{
	/// <summary>
	/// 読み込みに失敗したWebViewを、5回まで読み込み直す。
	/// </summary>
	public static void Retry(VFWebViewOperation webViewOperation, int retryCount)
	{
		if (retryCount <= 5)
		{
			webViewOperation.Reload();
		}
	}
}
