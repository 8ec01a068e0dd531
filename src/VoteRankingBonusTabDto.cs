using System.Collections.Generic;
using LANNEZO.Core;


/// <summary>
/// 投票サポートのボーナスタブデータ
/// </summary>
public class VoteRankingBonusTabDto
{
	/// <summary>
	/// ボーナス対象期間
	/// </summary>
	public string JudgeOpenTerm { get; set; }
	/// <summary>
	/// 配布日/当選発表日/最終結果発表日
	/// </summary>
	public string BonusGiveDate { get; set; }
	/// <summary>
	/// ボーナスコインの配布対象/条件の一覧
	/// </summary>
	public IList<VoteRankingBonusDto> BonusList{get;set;}
}
