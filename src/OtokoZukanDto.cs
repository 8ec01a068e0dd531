using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// Holds the data the collection book screen shows; the screen reads these values as set.
/// </summary>
public class OtokoZukanDto
{
	/// <summary>
	/// Background texture for the book screen.
	/// </summary>
	public IVFTexture BackgroundImage { get; set; }

	/// <summary>
	/// 現在集めたおとこファイルの数
	/// </summary>
	public int CollectedOtokoFileCount { get; set; }

	/// <summary>
	/// 全ての取得ファイルのサムネイル(取得できていないファイルも含む)
	/// </summary>
	public List<OtokoZukanGainedFileThumbNailDto> AllFileThumbNailDtoList { get; set; }

	/// <summary>
	/// 取得済みファイルのサムネイル
	/// </summary>
	public List<OtokoZukanGainedFileThumbNailDto> GainedFileThumbNailDtoList { get; set; }

	#region おとこ図鑑のレベル表示(グラフ含む)用情報

	/// <summary>
	/// 現在のおとこ図鑑レベル
	/// </summary>
	public int CurrentZukanLevel { get; set; }

	/// <summary>
	/// 現在のファイルポイント
	/// </summary>
	public int CurrentFilePt { get; set; }

	/// <summary>
	/// 次のレベルまでに必要なファイルポイント
	/// </summary>
	public int RequireNextLevelFilePt { get; set; }

	/// <summary>
	/// 次のおとこ図鑑レベルに達したときに得られる報酬アイテムのリスト
	/// </summary>
	public List<NextLevelItemDto> NextLevelItemDtoList { get; set; }

	#endregion
	#region レアボーナス表示用情報

	/// <summary>
	/// レアボーナスのおとこファイルの名前
	/// </summary>
	public string RareBonusOtokoFileName { get; set; }

	/// <summary>
	/// レアボーナスのおとこファイルのレアリティ
	/// </summary>
	public int RareBonusOtokoFileRarity { get; set; }
	
	/// <summary>
	/// Level at the previous multiple of five, used as the lower milestone alongside
	/// NextFiveMultiLevel; the name is the only source for how it is derived.
	/// </summary>
	public int PreviousFiveMultiLevel { get; set; }

	/// <summary>
	/// Level at the next multiple of five, the upper milestone paired with PreviousFiveMultiLevel.
	/// </summary>
	public int NextFiveMultiLevel { get; set; }

	#endregion

	/// <summary>
	/// レベルアップするかどうか
	/// </summary>
	public bool IsLevelUpNew { get; set; }
}
