using UnityEngine;

/// <summary>
/// サイト共通の設定値。
/// </summary>
public static class SiteSettings
{
	/// <summary> サイトカラー。"#rrggbb"。</summary>
	public const string SiteColor = "#e3007e";

	/// <summary> サイトカラーの色。</summary>
	public static readonly Color SiteColorMain = StringUtil.HexToColor(SiteColor);

	public const string ContentsId = "CONTENTS_ID";

	/// <summary> WebViewからアプリを呼ぶURLスキーム。</summary>
	public const string UrlScheme = "URL_SCHEME";

	/// <summary> ストアのアプリのページ。</summary>
	public const string StoreUrl = "STORE_URL";
}
