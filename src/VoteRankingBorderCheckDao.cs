/*
 * Fetches the seal ranking border table and turns it into a map from each rank to the vote points
 * recorded for it under judge_vote_count. The loading indicator is both shown and hidden for this
 * request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LANNEZO.Core;

/// <summary>
/// シール獲得ランキング境界リストチェックDAO
/// </summary>
public class VoteRankingBorderCheckDao : AbstractVFHttpConnectDicDao<IDictionary<int, int>>
{
	#region キー定義
	private enum Key
	{
		/// ランキングリスト
		rank_list,
		/// 獲得格付けポイント
		judge_vote_count
	}
	#endregion //キー定義

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">成功時に呼ばれるコールバックメソッド</param>
	public VoteRankingBorderCheckDao(Action<IDictionary<int, int>> callback) : base(callback) { }

	/// <summary>
	/// Cgi情報
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.VoteRankingBorderCheck; } }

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
	protected override IDictionary<int, int> GetResult(VFJsonDictionary result)
	{
		// A null or empty response gives null, while a response without rank_list gives an empty
		// map, so callers can tell the two cases apart.
		if (result == null || result.Count == 0) return null;

		IDictionary<int, int> rankBorderValueMapping = new Dictionary<int, int>();
		VFJsonDictionary rankList = result.GetJsonDic(Key.rank_list);
		if (rankList == null)
			return rankBorderValueMapping;
		// Keys are walked in SortedKeys order. Each key must be an integer string, or int.Parse
		// raises FormatException, and two keys that parse to the same number make Add throw.
		foreach(string key in rankList.SortedKeys)
		{
			VFJsonDictionary rankBorderJson = rankList.GetJsonDic(key);
			// For example, {"1":{"judge_vote_count":500},"10":{"judge_vote_count":120}} becomes
			// {1: 500, 10: 120}.
			rankBorderValueMapping.Add(int.Parse(key), rankBorderJson.GetInt(Key.judge_vote_count));
		}
		return rankBorderValueMapping;
	}
}
