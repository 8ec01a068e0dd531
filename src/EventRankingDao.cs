/*
 * Parses the event ranking response into an EventRankingDto. It holds the player's own rank, the
 * event motedo count, the update and announcement texts, the calculating and reward-range flags, a
 * profile image, the border tab list and the ranked user list. GetResult fills the single-value
 * fields itself and passes the two arrays to GetBorderList and GetUserRankList. Each of these
 * returns null for a missing or empty array and otherwise builds one DTO per element in array
 * order. When no image name is sent, both the player's entry and each ranked user fall back to
 * EventRankingTexture.MyFileDefault.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// [API-00043] イベントランキング
/// APIにアクセスし、取得した値をEventRankingDtoにセットする
/// </summary>
public class EventRankingDao : AbstractVFHttpConnectDicDao<EventRankingDto> {

    /// <summary>
    /// Json キー名.
    /// </summary>
    private enum Key {
        // EventRankingDto
        rank,                       // [X]ユーザーランキング順位
        event_motedo_count,         // [X]イベントモテ度数
        my_file_image_name,         // [X]ファイル画像ファイル名
        ranking_update_date,        // [X]ランキング更新時間
        display_target_range_type,  // [X]表示対象範囲種類
        calculating_flag,           // [X]計算中フラグ
        announce_date,              // [X]ランキングボーダー発表日時:文言
        within_bonus_range_flag,    // [X]イベント報酬対象範囲フラグ

        // IList<EventRankingBorderDto>
        border_list,                // [X]ランキングボーダーリスト

        // EventRankingBorderDto
        target_range_type,          // [X]ランキング対象範囲
        display_text,               // [X]表示文字列
        scroll_view_position_type,  // [X]Viewの位置
        selectable_flag,            // [X]選択可能フラグ

        // IList<EventRankingUserDto> 
        rank_list,                  // [X]ユーザーランキングリスト

        // EventRankingUserDto
        name,                       // [X]ユーザー名
        myrank_flag,                // [X]自分ユーザの順位フラグ
        prev_border,                // [X]基準値
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="callback">呼出元へのコールバック.</param>
    public EventRankingDao(Action<EventRankingDto> callback) : base(callback) {}

    /// <summary>
    /// [API-00043] イベントランキングサーバ切り替え
    /// </summary>
    protected override IVFCgi Cgi {
        get { return WebCgi.EventRanking; }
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
    protected override EventRankingDto GetResult(VFJsonDictionary result) {

        // A null or empty response yields null rather than a DTO with default fields.
        if ((result == null) || (result.Count == 0)) {
            return null;
        }

        EventRankingDto eventRankingTabDto = new EventRankingDto();

        // ユーザーランキング順位
        eventRankingTabDto.Rank = result.GetInt(Key.rank);
        // イベントモテ度数
        eventRankingTabDto.EventMotedo = result.GetInt(Key.event_motedo_count);
        // ランキング更新時間
        eventRankingTabDto.UpdateDate = new VFMessage("ランキング更新時間\n" + result.GetString(Key.ranking_update_date));
        // ランキングボーダー発表日時:文言
        eventRankingTabDto.AnnounceDate = new VFMessage(result.GetString(Key.announce_date));
        // 計算中フラグ
        eventRankingTabDto.IsCalculating = result.GetBool(Key.calculating_flag);
        // イベント報酬対象範囲フラグ
        eventRankingTabDto.IsWithinBonusRange = result.GetBool(Key.within_bonus_range_flag);
        // ファイル画像ファイル名
        // 登録されていなかったら規定の画像を表示する
        if (!string.IsNullOrEmpty(result.GetString(Key.my_file_image_name))) {
            eventRankingTabDto.IsMyFileSet = true;
            eventRankingTabDto.MyFile = new DlTexture(result.GetString(Key.my_file_image_name));
        } else {
            eventRankingTabDto.IsMyFileSet = false;
            eventRankingTabDto.MyFile = EventRankingTexture.MyFileDefault;
        }

        // ランキングボーダーリストを取得
        eventRankingTabDto.BorderList = GetBorderList(result.GetJsonArray(Key.border_list));
        // ユーザーランキングリストを取得
        eventRankingTabDto.UserRankList = GetUserRankList(result.GetJsonArray(Key.rank_list));
        // ボーダーリストの表示位置
        eventRankingTabDto.DisplayBorderId = result.GetInt(Key.display_target_range_type);

        return eventRankingTabDto;
    }

    /// <summary>
    /// ランキングボーダーリストを取得
    /// </summary>
    /// <param name="result">結果.</param>
    /// <returns>戻り値.</returns>
    private IList<EventRankingBorderDto> GetBorderList(VFJsonArray result) {

        if ((result == null) || (result.Count == 0)) {
            return null;
        }

        IList<EventRankingBorderDto> retList = new List<EventRankingBorderDto>();

        // SortNumber is the element's position in the array, so the third border gets 2. Sort
        // order therefore follows the server's order, whatever the BorderId values are.
        int borderSortNumber = 0;

        for (int i = 0; i < result.Count; i++) {
            EventRankingBorderDto borderDto = new EventRankingBorderDto();
            VFJsonDictionary borderJson = result.GetJsonDic(i);
            
            borderDto.BorderId = borderJson.GetInt(Key.target_range_type);
            borderDto.BorderBody = new VFMessage(borderJson.GetString(Key.display_text));
            borderDto.SortNumber = borderSortNumber;
            // scroll_view_position_type is cast directly to BorderPositionType, and the cast
            // accepts any int.
            borderDto.ScrollPosition = (BorderPositionType)borderJson.GetInt(Key.scroll_view_position_type);
            borderDto.IsSelectable = borderJson.GetBool(Key.selectable_flag);

            retList.Add(borderDto);

            borderSortNumber++;
        }

        return retList;
    }

    /// <summary>
    /// ユーザーランキングリストを取得
    /// </summary>
    /// <param name="result">結果.</param>
    /// <returns>戻り値.</returns>
    private IList<EventRankingUserDto> GetUserRankList(VFJsonArray result) {
        
        if ((result == null) || (result.Count == 0)) {
            return null;
        }

        IList<EventRankingUserDto> retList = new List<EventRankingUserDto>();

        for(int i = 0; i < result.Count; i++) {
            EventRankingUserDto userDto = new EventRankingUserDto();
            VFJsonDictionary userJson = result.GetJsonDic(i);

            userDto.Rank = userJson.GetInt(Key.rank);
            // A fixed suffix is appended to every user name, even an empty one, so the label is
            // never empty.
            userDto.UserName = new VFMessage(userJson.GetString(Key.name) + "さん");
            userDto.EventMotedoScore = userJson.GetInt(Key.event_motedo_count);
            // myrank_flag marks the player's own row inside the list, separately from the
            // top-level rank read in GetResult.
            userDto.IsMyRank = userJson.GetBool(Key.myrank_flag);

            // 登録されていなかったら規定の画像を表示する
            if (!string.IsNullOrEmpty(userJson.GetString(Key.my_file_image_name))) {
                userDto.MyFile = new DlTexture(userJson.GetString(Key.my_file_image_name));
            } else {
                userDto.MyFile = EventRankingTexture.MyFileDefault;
            }
            
            userDto.PrevBorder = userJson.GetInt(Key.prev_border);

            retList.Add(userDto);
        }

        return retList;
    }
}
