namespace LANNEZO.WebView
{
	/// <summary>
	/// Handed to a web view's callbacks so they can show its page again.
	/// </summary>
	public class VFWebViewOperation
	{
		private readonly WebViewObject View;

		public VFWebViewOperation(string url, WebViewObject view)
		{
			Url = url;
			View = view;
		}

		/// <summary>The page shown.</summary>
		public string Url { get; private set; }

		/// <summary>
		/// Shows the page again, or the given one instead.
		/// </summary>
		public void Reload(string url = null)
		{
			if (url != null) {
				Url = url;
			}
			View.LoadURL(Url);
		}
	}
}
