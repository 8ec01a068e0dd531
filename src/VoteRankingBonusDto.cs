using LANNEZO.Core;

/// <summary>
/// 投票サポートのバナー上部のスクロール領域のボーナスタブ
/// 投票サポートのボーナスタブのExpanadableListの個別アイテムの情報
/// </summary>
public class VoteRankingBonusDto
{
	/// <summary>
	/// 本文
	/// </summary>
	public IVFMessage Body { get; set; }
	/// <summary>
	/// 文字アイコン
	/// </summary>
	public IVFTexture Icon { get; set; }
	/// <summary>
	/// 対象順位の上限値(宣言順位用)
	/// </summary>
	public int RankMax { get; set; }
}
