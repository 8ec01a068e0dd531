/*
 * Opens store links straight through Application.OpenURL.
 */
using UnityEngine;

/// <summary>
/// 広告の成果計測つきのストアリンク。計測の通知先はこの環境にないため、
/// リンクはそのまま開き、起動時の通知は何もしない。
/// </summary>
public static class VLinkPlugin
{
	/// <summary>
	/// Only the url is used, and the three ids are ignored.
	/// </summary>
	public static void OpenStoreLink(string url, string mediaId, string contentsId, string uid)
	{
		Application.OpenURL(url);
	}

	public static void AccessVLinkAPI(string mediaId, string contentsId, string uid)
	{
	}
}
