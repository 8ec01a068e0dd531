// Stand-in for the native web view plugin component: LoadURL fetches the page through WWW and prints the URL and
// its status, then reports the page loaded; nothing is shown. Destroying the GameObject closes it.
using System;
using System.Collections;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> onMessage;
	Action<string> onLoaded;

	public bool visibility { get; private set; }

	// onMessage receives the messages a page sends to the app; onLoaded receives the URL of each loaded page.
	public void Init(Action<string> onMessage = null, Action<string> onLoaded = null)
	{
		this.onMessage = onMessage;
		this.onLoaded = onLoaded;
	}

	public void LoadURL(string url)
	{
		StartCoroutine(Fetch(url));
	}

	IEnumerator Fetch(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		Debug.Log("WebView: " + url + " " + (string.IsNullOrEmpty(www.error) ? "OK" : www.error));
		if (onLoaded != null) onLoaded(url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool visible)
	{
		visibility = visible;
	}

	void OnDestroy()
	{
		Debug.Log("WebView: closed");
	}
}
