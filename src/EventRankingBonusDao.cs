/*
 * Parses the event ranking reward response into an EventRankingBonusTabDto that holds the event
 * period, the reward grant date and a list of per-rank rewards. GetResult returns null for a null
 * or empty response. Otherwise it reads the two text fields and passes the ranking_bonus_list
 * array to GetBonusList. That method builds one EventRankingBonusDto per element, in array order,
 * with body text, icon, rank bounds and rarity information.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// [API-0044] イベントランキング報酬取得
/// </summary>
public class EventRankingBonusDao : AbstractVFHttpConnectDicDao<EventRankingBonusTabDto> {

    /// <summary>
    /// {X}_{ServerApiName}.phpと照らし合わせリクエスト・レスポンスデータ{X}に応じた翻訳を行う
    /// </summary>
    private enum Key {
        event_open_term,    // [レスポンス] イベント開催期間
        bonus_give_date,    // [レスポンス] 報酬付与日時
        ranking_bonus_list, // [レスポンス] イベントランキング報酬リスト
        icon_file_name,     // [レスポンス] アイコン画像ファイル名
        body,               // [レスポンス] 本文
        rarity,             // [レスポンス] ガチャレアリティマスタのID
        rank_min,           // [レスポンス] 報酬取得条件順位:上限
        rank_max,           // [レスポンス] 報酬取得条件順位:下限
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="callback">呼出元へのコールバック.</param>
    public EventRankingBonusDao(Action<EventRankingBonusTabDto> callback) : base(callback) {}

    /// <summary>
    /// [API-0044] イベントランキング報酬取得サーバ切り替え
    /// </summary>
    protected override IVFCgi Cgi {
        get { return WebCgi.EventRankingBonus; }
    }

    /// <summary>
    /// インジケータ表示工程.
    /// コールバック処理での処理を実行した直後に表示する
    /// </summary>
    protected override bool IsShowIndicator {
        get { return true; }
    }

    /// <summary>
    ///  インジケータ削除工程.
    /// </summary>
    protected override bool IsHideIndicator {
        get { return true; }
    }

    /// <summary>
    /// 結果を返す.
    /// </summary>
    /// <param name="result">結果.</param>
    /// <returns>戻り値.</returns>
    protected override EventRankingBonusTabDto GetResult(VFJsonDictionary result) {
        if ((result == null) || (result.Count == 0)) {
            return null;
        }
        EventRankingBonusTabDto eventRankingBonusTabDto = new EventRankingBonusTabDto();

        // イベント開催期間
        eventRankingBonusTabDto.EventOpenTerm = result.GetString(Key.event_open_term);
        // 報酬付与日時
        eventRankingBonusTabDto.BonusGiveDate = result.GetString(Key.bonus_give_date);
        // イベントランキング報酬リスト
        VFJsonArray jsonBonusList = result.GetJsonArray(Key.ranking_bonus_list);
        // GetBonusList returns null, not an empty list, when the array is missing or empty, so
        // BonusList can be null even on a valid response.
        eventRankingBonusTabDto.BonusList = GetBonusList(jsonBonusList);
        return eventRankingBonusTabDto;
    }

    /// <summary>
    /// イベントランキング報酬リストを取得.
    /// </summary>
    /// <param name="result">結果.</param>
    /// <returns>戻り値.</returns>
    private IList<EventRankingBonusDto> GetBonusList(VFJsonArray result) {

        if ((result == null) || (result.Count == 0)) {
            return null;
        }
        IList<EventRankingBonusDto> returnDto = new List<EventRankingBonusDto>();
        for (int i = 0; i < result.Count; i++) {
            EventRankingBonusDto bonusDto = new EventRankingBonusDto();
            // Each element is read by index as a JSON object, and the loop runs exactly
            // result.Count times.
            VFJsonDictionary json = result.GetJsonDic(i);
            
            // A missing rarity and a rarity of 0 are treated alike: IsOtokoFile is false and
            // Rarity keeps its default. Any other value, for example 3, sets IsOtokoFile to true
            // and Rarity to 3.
            if (!json.ContainsKey(Key.rarity)) {
                bonusDto.IsOtokoFile = false;
            } else if (json.GetInt(Key.rarity) == 0) {
                bonusDto.IsOtokoFile = false;
            } else {
                bonusDto.IsOtokoFile = true;
                // otokoFile
                bonusDto.Rarity = json.GetInt(Key.rarity);
            }

            // 本文
            bonusDto.Body = new VFMessage(json.GetString(Key.body));
            // アイコン画像ファイル名
            bonusDto.Icon = new DlTexture(json.GetString(Key.icon_file_name));
            // 報酬取得条件順位:上限
            bonusDto.RankMin = json.GetInt(Key.rank_min);
            // 報酬取得条件順位:下限
            bonusDto.RankMax = json.GetInt(Key.rank_max);

            returnDto.Add(bonusDto);
        }
        return returnDto;
    }
}
