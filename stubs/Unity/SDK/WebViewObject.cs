// Stand-in for the native web view plugin component: LoadURL fetches the page through WWW and prints the URL and
// its status, then each link of the loaded page ("WebView link: TEXT -> URL"), or hands a failed load to the error
// callback; nothing is shown. Following a link (Follow, a finger on it) loads an http(s) link in the view and hands a
// link of another scheme (the app's URL scheme) to the page-message callback. Destroying the GameObject closes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> onMessage;
	Action<string> onError;
	readonly Dictionary<string, string> links = new Dictionary<string, string>();

	public bool visibility { get; private set; }

	// onMessage receives the links with the app's scheme that the page follows; onError receives the error of a failed load.
	public void Init(Action<string> onMessage = null, Action<string> onError = null)
	{
		this.onMessage = onMessage;
		this.onError = onError;
	}

	public void LoadURL(string url)
	{
		StartCoroutine(Fetch(url));
	}

	IEnumerator Fetch(string url)
	{
		links.Clear();
		WWW www = new WWW(url);
		yield return www;
		Debug.Log("WebView: " + url + " " + (string.IsNullOrEmpty(www.error) ? "OK" : www.error));
		if (!string.IsNullOrEmpty(www.error))
		{
			if (onError != null) onError(www.error);
			yield break;
		}
		foreach (Match link in Regex.Matches(www.text, "<a href=\"([^\"]*)\">([^<]*)</a>"))
		{
			links[link.Groups[2].Value] = WebUtility.HtmlDecode(link.Groups[1].Value);
			Debug.Log("WebView link: " + link.Groups[2].Value + " -> " + links[link.Groups[2].Value]);
		}
	}

	// A finger on the link TEXT of the page; false when the page has no such link.
	public bool Follow(string text)
	{
		string url;
		if (!links.TryGetValue(text, out url)) return false;
		if (url.StartsWith("http://") || url.StartsWith("https://")) LoadURL(url);
		else if (onMessage != null) onMessage(url);
		return true;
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
