/*
 * Holds the sound-effect resources as static read-only fields, each built once from a file name
 * and, for some, a directory.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 音声ファイルのリソース定義
/// </summary>
public static class ResourceSE
{
	////////////////////////////////////////////////////////////////////////
	/// StreamingAssets フォールダにあらかじめ入っているSEファイル群
	////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// プッシュボタンのクリック音
	/// </summary>
	public static readonly IVFResourceSE SE_01 = new VFSE("se_01.mp3");

	/// <summary>
	/// 逆コーナー音
	/// </summary>
	public static readonly IVFResourceSE SE_02 = new VFSE("se_02.mp3");

	/// <summary>
	/// タブボタンのクリック音
	/// </summary>
	public static readonly IVFResourceSE SE_03 = new VFSE("se_03.mp3");

	/// <summary>
	/// シート切り替え音
	/// </summary>
	public static readonly IVFResourceSE SE_04 = new VFSE("se_04.mp3");

	/// <summary>
	/// 実績獲得画面の星が光る音
	/// </summary>
	public static readonly IVFResourceSE SE_05 = new VFSE("shine.mp3");

    /// <summary>
    /// Unlike the entries above, which give only a file name, this one names its own directory,
    /// ResourceDirectory.AchievementSE.
    /// </summary>
    public static readonly IVFResourceSE AchievementAppear = new VFSE("appear.mp3", ResourceDirectory.AchievementSE);

    /// <summary>
    /// Comes from the persistent download directory, the same location DlTexture uses, instead of
    /// the bundled files above.
    /// </summary>
    public static readonly IVFResourceSE GetEvidence = new VFSE("se_e20.mp3", VFDownloadDirectory.Persistent);
}
