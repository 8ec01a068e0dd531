/*
 * Collects the numbers of cleared choice answers from the story selection clear-info response.
 * GetResult returns null for an empty response. Otherwise it walks choice_answer_list in array
 * order and keeps choice_answer_number only where clear_flag is true.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// [API-0032] イベントストーリー選択肢クリア情報取得
/// </summary>
public class EventStorySelectionCharaClearInfoDao : AbstractVFHttpConnectDicDao<List<int>> {

    /// <summary>
    /// Jsonキー名.
    /// </summary>
    private enum JsonKey {
        choice_answer_list, // 選択肢回答リスト
        choice_answer_number, // 選択肢回答数
        clear_flag, // クリア済みフラグ
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="callback">呼出元へのコールバック.</param>
    public EventStorySelectionCharaClearInfoDao(Action<List<int>> callback) : base(callback) {
    }

    /// <summary>
    /// 継承先で必ず動的ロードサーバーphp名を指定すること.
    /// </summary>
    protected override IVFCgi Cgi {
        get { return WebCgi.EventStorySelectionChara; }
    }

    protected override List<int> GetResult(VFJsonDictionary result) {
        List<int> clearList = new List<int>();
        if (result.Count == 0) {
            return null;
        }

        VFJsonArray playerList = result.GetJsonArray(JsonKey.choice_answer_list);

        for (int i = 0, iLength = playerList.Count; i < iLength; i++) {
            VFJsonDictionary ranking = playerList.GetJsonDic(i);

            // For example, entries (3, true), (5, false), (7, true) give [3, 7]. An array with no
            // cleared entry gives an empty list, not null.
            if (ranking.GetBool(JsonKey.clear_flag)) {
                clearList.Add(ranking.GetInt(JsonKey.choice_answer_number));
            }
        }

        return clearList;
    }
}
