using UnityEngine;
using System;

using LANNEZO.Core;

/// <summary>
/// 見本帳レベルNewマーク表示Dao
/// </summary>
public class ZukanLevelNewMarkDao : AbstractVFHttpConnectDicDao<bool>
{
	#region JsonKey
	/// <summary>
	/// Jsonのキー
	/// </summary>
	private enum JsonKey
	{
		///見本帳に「New」マークを表示するかどうか
		new_flag_update_result,
	}
	#endregion //JsonKey

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">成功時に呼ばれるコールバックメソッド</param>
	public ZukanLevelNewMarkDao(Action<bool> callback)
		: base(callback)
	{ }

	/// <summary>
	/// Cgi情報
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.ZukanLevelNewMark; } }

	/// <summary>
	/// Web通信後の結果セットから、目的のデータを取得するメソッド
	/// </summary>
	/// <param name="result">Web通信から得られた結果</param>
	/// <returns>取得した値</returns>
    protected override bool GetResult(VFJsonDictionary result)
	{
		//データなし
		if (result.Count == 0)
            return false;

        // Convert.ToBoolean maps 0 to false and any other int to true, so 2 also shows the mark.
        // An empty response has already returned false.
        return Convert.ToBoolean(result.GetInt(JsonKey.new_flag_update_result));
	}
}
