/*
 * Parses the event my-page response into an EventMyPageDto with notice-bar messages, flick
 * banners, the active-period release flag and a list of popups. GetResult builds each part in turn
 * through the Create helpers. Notice and banner entries are read in SortedKeys order and keyed
 * popups come next. When the fever flag is set, an entry-fever popup built from top-level fields
 * is appended last. The fever flag is also stored in SessionManager.EventAppealTime, so the
 * session holds the value from the latest response.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// tabMyPageに関する[EventMyPageDao]
/// </summary>
public class EventMyPageDao : AbstractVFHttpConnectDicDao<EventMyPageDto> {

    /// <summary>
    /// Jsonキー名.
    /// </summary>
    private enum JsonKey {
        // 共通
        notification, // リスト配列
        message,        // お知らせの文言

        // flick_banner_List
        flick_banner,                                            // リスト配列
        file_name,                                               // ファイル名
        link,                                                    // 遷移先
        link_type,                                               // 遷移タイプ

        //  活躍期間表示
        appeal_time_release_flag, // フラグ

        //  POP表示（イベント中の秘密バージョン）
        popup_display_list, // ポップ表示情報リスト
        
        // イベントアイテムアピール
        item_appeal_id, // アイテムアピールID
        item_appeal_url, // アイテムアピールURL

        // フィーバーPOP
        entry_fever_flag, // フィーバーフラグ
        entry_fever_motedo_get_rate,
        entry_fever_term_limit_date,
        entry_fever_term_text,
        entry_fever_popup_image,
    }

    /// <summary>
    /// ポップアップの種別
    /// </summary>
    private enum PopupType {
        ItemAppeal = 1,     // アイテムアピール
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="callback">呼出元へのコールバック.</param>
    public EventMyPageDao(Action<EventMyPageDto> callback) : base(callback) {
    }

    /// <summary>
    /// 継承先で必ず動的ロードサーバーphp名を指定すること.
    /// </summary>
    protected override IVFCgi Cgi {
        get { return WebCgi.EventMypage; }
    }

    /// <summary>
    /// インジケータ表示工程.
    /// コールバック処理での処理を実行した直後に表示する
    /// </summary>
    protected override bool IsShowIndicator {
        get { return true; }
    }

    // インジケータ削除工程　コールバック完了してから非表示にする為、無効にしてGame側で非表示にする
    protected override bool IsHideIndicator {
        get { return false; }
    }

    /// <summary>
    /// 結果を返す.
    /// </summary>
    /// <param name="result">結果.</param>
    /// <returns>戻り値.</returns>
    protected override EventMyPageDto GetResult(VFJsonDictionary result) {
        
        EventMyPageDto dto = new EventMyPageDto();

        // ポップリストを保持しておく
        dto.MyPagePopupList = new List<IMyPagePopup>();
        
        //  活躍期間
        dto.IsAppealTimeRelease = result.GetBool(JsonKey.appeal_time_release_flag);

        // 文字列情報を保持しておく
        List<MyPageNoticeBarDto> noticebarInfoList = new List<MyPageNoticeBarDto>();

        VFJsonDictionary noticeBarInfos = result.GetJsonDic(JsonKey.notification);
        // SortedKeys fixes the order by key rather than by arrival order. Each value becomes one
        // MyPageNoticeBarDto that holds only its message text.
        foreach (string noticeBarKey in noticeBarInfos.SortedKeys) {
            noticebarInfoList.Add(CreateMyPageNoticeBarDto(noticeBarInfos.GetJsonDic(noticeBarKey)));
        }

        dto.NoticeBarDtoList = noticebarInfoList;

        // フリックバナー情報を保持しておく
        List<MyPageFlickBannerDto> flickBannerInfoList = new List<MyPageFlickBannerDto>();

        VFJsonDictionary flickBannerInfos = result.GetJsonDic(JsonKey.flick_banner);
        // Banners follow the same sorted key order, so their sequence in FlickBannerDtoList
        // matches the key order of the response.
        foreach (string flickBannerKey in flickBannerInfos.SortedKeys) {
            flickBannerInfoList.Add(CreateMyPageFlickBannerDto(flickBannerInfos.GetJsonDic(flickBannerKey)));
        }

        dto.FlickBannerDtoList = flickBannerInfoList;

        // ポップ情報を保持しておく
        VFJsonDictionary popupInfos = result.GetJsonDic(JsonKey.popup_display_list);
        // Unlike notifications and banners, popup_display_list is allowed to be absent. In that
        // case the only popup that can reach the list is the fever popup.
        if (popupInfos != null) {
            foreach (string popupInfoKey in popupInfos.SortedKeys) {
                dto.MyPagePopupList.Add(this.CreateMyPagePopupItem(popupInfos.GetJsonDic(popupInfoKey)));
            }
        }
        // 活躍期間の更新期間終了のポップ分は、 Keyを指定せずに追加する
        SessionManager.EventAppealTime.EventEntryFeverStartFlag = result.GetBool(JsonKey.entry_fever_flag);
        if (SessionManager.EventAppealTime.EventEntryFeverStartFlag) {
            // The fever fields sit at the top level of the response, so the whole result is passed
            // instead of a sub-dictionary. This popup therefore always comes after all keyed
            // popups.
            dto.MyPagePopupList.Add(this.CreateMyPagePopupEntry(result));
        }   

        return dto;
    }

    private MyPageNoticeBarDto CreateMyPageNoticeBarDto(VFJsonDictionary singleNoticeBarInfo) {
        MyPageNoticeBarDto singleNoticeBar = new MyPageNoticeBarDto();

        // 文字列が入ってくる予定なので、コードの見通しを良くする為に先にパースして使用する.
        string noticeBarMessage = singleNoticeBarInfo.GetString(JsonKey.message);

        // 文字列のデータを保持する為のデータクラスに入れる.
        singleNoticeBar.NoticeBarLabel = noticeBarMessage;

        return singleNoticeBar;
    }

    private MyPageFlickBannerDto CreateMyPageFlickBannerDto(VFJsonDictionary singleFlickBannerInfo) {
        
        MyPageFlickBannerDto singleFlickBanner = new MyPageFlickBannerDto();

        // 1行ずつパースして使用する.
        singleFlickBanner.FileName = (singleFlickBannerInfo.GetString(JsonKey.file_name).Contains(".png")) ? singleFlickBannerInfo.GetString(JsonKey.file_name) : singleFlickBannerInfo.GetString(JsonKey.file_name) + ".png";
        singleFlickBanner.TransitToward = singleFlickBannerInfo.GetString(JsonKey.link);
        singleFlickBanner.TransitType = (TransitType)singleFlickBannerInfo.GetInt
            (JsonKey.link_type);

        return singleFlickBanner;
    }


    /// <summary>
    /// Only the first key in iteration order decides the result. A key that parses to 1
    /// (ItemAppeal) yields an EventItemAppealPopup filled from that key's object. Any other key
    /// yields null, and so does an empty dictionary. The caller adds a null return to
    /// MyPagePopupList as well. A key that is not an integer makes int.Parse throw.
    /// </summary>
    private IMyPagePopup CreateMyPagePopupItem(VFJsonDictionary popupItem) {

        foreach(string jsonKey in popupItem.Keys)   {
            switch (int.Parse(jsonKey)) {
                case (int)PopupType.ItemAppeal: // イベントアピールアイテムの場合
                    {
                        EventItemAppealPopup itemAppeal = new EventItemAppealPopup();
                        itemAppeal.ItemAppealId = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.item_appeal_id);
                        itemAppeal.ItemAppealUrl = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.item_appeal_url);

                        return itemAppeal;
                    }
            }

            return null;
        }

        return null;
    }

    private IMyPagePopup CreateMyPagePopupEntry(VFJsonDictionary popupInfo) {
        EventEntryFeverPopup entryFeverPopup = new EventEntryFeverPopup();
        // All fever fields are read as strings, including the rate and the limit date. Nothing
        // here parses them into numbers or dates.
        entryFeverPopup.EntryFeverMotedoGetRate = popupInfo.GetString(JsonKey.entry_fever_motedo_get_rate);
        entryFeverPopup.EntryFeverTermLimitDate = popupInfo.GetString(JsonKey.entry_fever_term_limit_date);
        entryFeverPopup.EntryFeverTermText = popupInfo.GetString(JsonKey.entry_fever_term_text);
        entryFeverPopup.EntryFeverPopupImage = popupInfo.GetString(JsonKey.entry_fever_popup_image);

        return entryFeverPopup;
    }
}
