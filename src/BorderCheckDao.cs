/*
 * Reads the border check response into a map from rank number to event motedo count, taken from
 * the rank_list dictionary. Both indicator flags are true for this request.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ボーダーチェックを取得する。
/// </summary>
public class BorderCheckDao : AbstractVFHttpConnectDicDao<IDictionary<int, int>>
{
	/// <summary>
	/// Cgiを返します。
	/// </summary>
	protected override IVFCgi Cgi
	{
		get { return WebCgi.BorderCheck; }
	}

	/// <summary>
	/// インジケーター表示有無を返します。
	/// </summary>
	protected override bool IsShowIndicator
	{
		get { return true; }
	}

	/// <summary>
	/// インジケーター非表示有無を返します。
	/// </summary>
	protected override bool IsHideIndicator
	{
		get { return true; }
	}

	/// <summary>
	/// コンストラクタです。
	/// </summary>
	/// <param name="callback">結果返却先</param>
	public BorderCheckDao(Action<IDictionary<int, int>> callback)
		: base(callback, null)
	{
	}

	/// <summary>
	/// 通信結果を返します。
	/// </summary>
	/// <param name="result">通信結果</param>
	/// <returns>通信結果</returns>
	protected override IDictionary<int, int> GetResult(VFJsonDictionary result)
	{
		// A null or empty response gives null. A response without rank_list gives an empty
		// dictionary, so the two cases can be told apart.
		if (result == null || result.Count == 0)
		{
			return null;
		}

		IDictionary<int, int> resultDictionary = new Dictionary<int, int>();

		VFJsonDictionary rankList = result.GetJsonDic(Key.rank_list);
		if (rankList == null)
		{
			return resultDictionary;
		}

		// Keys are walked in SortedKeys order and parsed with int.Parse, so a non-numeric key
		// throws FormatException. Two keys that parse to the same number make Dictionary.Add
		// throw. A missing event_motedo_count maps to 0; for example, rank_list
		// {"1":{"event_motedo_count":500}} gives {1: 500}.
		foreach(string rank in rankList.SortedKeys)
		{
			resultDictionary.Add(int.Parse(rank), rankList.GetJsonDic(rank).GetInt(Key.event_motedo_count, 0));
		}

		return resultDictionary;
	}

	private enum Key
	{
		rank_list,
		rank,
		event_motedo_count
	}
}
