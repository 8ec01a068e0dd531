using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.WebView
{
	/// <summary>
	/// A native web view of WebViewWidth by WebViewHeight showing Url. Links with UrlScheme come
	/// back through OnReceivedMessage with their query; the nth failed load asks OnRetry with n. The
	/// view is the web view plugin's WebViewObject; the object carries a widget of the view's size,
	/// and its operation holds the page.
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
			var view = gameObject.AddComponent<WebViewObject>();
			var operation = Operation = new VFWebViewOperation(Url, view);
			int failures = 0;
			view.Init(message => {
				if (OnReceivedMessage != null && message.StartsWith(UrlScheme + "://")) {
					OnReceivedMessage(operation, Query(message), message);
				}
			}, error => {
				if (OnRetry != null) {
					OnRetry(operation, ++failures);
				}
			});
			view.LoadURL(Url);
		}

		/// <summary>
		/// The link's query ("scheme://?a=1&amp;b=2") as its keys and URL-decoded values.
		/// </summary>
		private static IDictionary<string, string> Query(string link)
		{
			var query = new Dictionary<string, string>();
			int start = link.IndexOf('?');
			if (start < 0) {
				return query;
			}
			foreach (string pair in link.Substring(start + 1).Split('&')) {
				string[] keyValue = pair.Split(new[] { '=' }, 2);
				query[Uri.UnescapeDataString(keyValue[0])] = keyValue.Length > 1 ? Uri.UnescapeDataString(keyValue[1]) : "";
			}
			return query;
		}
	}
}
