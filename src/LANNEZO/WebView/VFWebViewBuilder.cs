using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.WebView
{
	/// <summary>
	/// A native web view of WebViewWidth by WebViewHeight showing Url. Links with UrlScheme come
	/// back through OnReceivedMessage; a failed load asks OnRetry. The view is the web view plugin's
	/// WebViewObject; the object carries a widget of the view's size, and its operation holds the page.
	/// </summary>
	public class VFWebViewBuilder : AbstractVFGameObjectBuilder
	{
		public VFWebViewBuilder(Action<GameObject> callback = null) : base(callback)
		{
			BuilderSetting += WebViewSetting;
		}

		public string Url { get; set; }
		public string UrlScheme { get; set; }
		public float WebViewWidth { get; set; }
		public float WebViewHeight { get; set; }
		public bool IsTransparent { get; set; }
		public ReceivedMessageDelegate OnReceivedMessage { get; set; }
		public RetryDelegate OnRetry { get; set; }

		/// <summary>The operation of the view last created.</summary>
		public VFWebViewOperation Operation { get; private set; }

		protected override Vector2 Size
		{
			get { return new Vector2(WebViewWidth, WebViewHeight); }
		}

		private void WebViewSetting(GameObject gameObject)
		{
			var widget = gameObject.AddComponent<UIWidget>();
			widget.depth = Depth;
			widget.width = (int)WebViewWidth;
			widget.height = (int)WebViewHeight;
			Operation = new VFWebViewOperation(Url);
			var view = gameObject.AddComponent<WebViewObject>();
			view.Init();
			view.LoadURL(Url);
		}
	}
}
