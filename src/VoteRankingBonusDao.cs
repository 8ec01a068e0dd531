/*
 * Parses the seal ranking bonus tab response into two display strings, the evaluation period and
 * the bonus date, plus a list of bonus tiers that GetBonusList builds from the ranking_bonus_list
 * array. Both methods return null on empty input, so callers must handle a null DTO and a null
 * BonusList separately. The loading indicator is both shown and hidden for this request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LANNEZO.Core;

/// <summary>
/// シール獲得ランキングボーナスDAO
/// </summary>
public class VoteRankingBonusDao : AbstractVFHttpConnectDicDao<VoteRankingBonusTabDto>
{
	#region キー定義
	private enum Key
	{
		/// ランキング受付評価期間文言
		judge_open_term,
		/// ボーナス配布日
		bonus_give_date,
		/// ランキングボーナスリスト
		ranking_bonus_list,
		/// アイコン
		icon_file_name,
		/// 本文
		body,
		/// 順位範囲（最大）
		rank_max
	}
	#endregion //キー定義

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">成功時に呼ばれるコールバックメソッド</param>
	public VoteRankingBonusDao(Action<VoteRankingBonusTabDto> callback) : base(callback) { }

	/// <summary>
	/// Cgi情報
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.VoteRankingBonus; } }

	/// <summary>
	/// ローディングインディケータを表示するかどうかを判定するプロパティ
	/// </summary>
	protected override bool IsShowIndicator { get { return true; } }

	/// <summary>
	/// ローディングインディケータを非表示にするかどうかを判断するプロパティ
	/// </summary>
	protected override bool IsHideIndicator { get { return true; } }

	/// <summary>
	/// Web通信後の結果セットから、目的のデータを取得するメソッド
	/// </summary>
	/// <param name="result">Web通信から得られた結果</param>
	/// <returns>取得した値</returns>
    protected override VoteRankingBonusTabDto GetResult(VFJsonDictionary result)
	{
		// A null or empty response produces no DTO at all rather than one with empty fields.
		if (result == null || result.Count == 0) return null;

        var voteRankingBonusTabDto = new VoteRankingBonusTabDto();
		voteRankingBonusTabDto.JudgeOpenTerm = result.GetString(Key.judge_open_term);		// DTOにJSONデータを格納
		voteRankingBonusTabDto.BonusGiveDate = result.GetString(Key.bonus_give_date);		// DTOにJSONデータを格納
		// A missing or empty ranking_bonus_list leaves BonusList null, not an empty list.
		voteRankingBonusTabDto.BonusList = GetBonusList(result.GetJsonArray(Key.ranking_bonus_list));	// ボーナスリスト取得

		return voteRankingBonusTabDto;
	}

	/// <summary>
	/// ランキングボーナスリストの生成
	/// </summary>
	/// <param name="result">取得したJSON</param>
	/// <returns>ランキングボーナスリスト</returns>
	private IList<VoteRankingBonusDto> GetBonusList(VFJsonArray result)
    {
		// Returning null here, rather than an empty list, is how a tab without tiers reaches the
		// DTO.
		if (result == null || result.Count == 0) return null;

		IList<VoteRankingBonusDto> voteRankingBonusList = new List<VoteRankingBonusDto>();
        // Tiers keep the array order from the server. Each element must be an object with body,
        // icon_file_name and rank_max.
        for (int i = (0); i < (result.Count); i++)
		{
			var voteRankingBonusDto = new VoteRankingBonusDto();
			VFJsonDictionary json = result.GetJsonDic(i);
			voteRankingBonusDto.Body = new VFMessage(json.GetString(Key.body));	// 本文
			// The icon name is used exactly as sent, with no ".png" appended.
			voteRankingBonusDto.Icon = new DlTexture(json.GetString(Key.icon_file_name));		// アイコン
			// RankMax is the upper rank bound of this tier's range.
			voteRankingBonusDto.RankMax = json.GetInt(Key.rank_max);		// 順位範囲（最大）
			voteRankingBonusList.Add(voteRankingBonusDto);
		}

		return voteRankingBonusList;
	}
}
