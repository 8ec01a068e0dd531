/*
 * Tells whether some installed app can open a given URL scheme, by asking the Android package
 * manager through Unity's Java bridge.
 */
using UnityEngine;

/// <summary>
/// 端末にインストールされているアプリの確認。
/// </summary>
public static class InstallAppInfoUtil
{
	/// <summary>
	/// URLスキームのアプリが端末にあるか。スキームで開けるアクティビティがあれば持っている。
	/// </summary>
	public static bool CheckOwn(string urlScheme)
	{
		// A null or empty scheme returns false before any Java call.
		if (string.IsNullOrEmpty(urlScheme))
		{
			return false;
		}
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", urlScheme + "://");
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.VIEW", uri);
		// resolveActivity returns null when no activity handles a VIEW intent for that URI, so
		// null means not installed.
		AndroidJavaObject activity = intent.Call<AndroidJavaObject>("resolveActivity", packageManager);
		return activity != null;
	}
}
