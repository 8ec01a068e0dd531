/*
 * Builds a MyPageDto from the my-page response and updates shared session state while it parses.
 * GetResult reads the top-level flags, the balloon texts and images, the notice bar and flick
 * banner lists and the event entry condition values. It then turns each entry of the popup display
 * list into a popup object through CreateMyPagePopupItem, and may append a NewsPopup at the end.
 * SessionManager.MyPage.IsLeadPopupNeed, SessionManager.Event.EventId and StockReceivableCount are
 * written during parsing, and some popup cases also write MyPagePrefs. As a result, parsing a
 * response has effects beyond the returned dto.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// Binds WebCgi.MyPage to a MyPageDto result. The constructor hands its callback to the base class
/// with null as the second argument.
/// </summary>
public class MyPageDao : AbstractVFHttpConnectDicDao<MyPageDto>
{
    /// <summary>
    /// Field keys passed to the VFJsonDictionary getters. The same enum serves the top-level
    /// response, the notification and banner entries, every popup body and each stamp entry.
    /// </summary>
    enum JsonKey
    {
        popup_display_list,      // ポップアップ表示リスト
        stamp_icon_image_file_name, // スタンプのアイコン画像ファイル名
        got_bonus_background_file_name,  // 取得ボーナス背景画像ファイル名
        stamp_count,         // スタンプ数
        stampboard_file_name,   // スタンプボード画像ファイル名
        announcement_id,     // お知らせid
        announcement_url,    // お知らせのURL
        early_clear_deadline,    // 早期クリア期限
        early_clear_episode_id,  // 早期クリアシーズンエピソードID
        early_clear_episode_icon_file_name,  // 早期クリアシーズンエピソードアイコン画像ファイル名
        early_clear_hurdle_milume,   // 早期クリアハードルミルム
        released_love_season_episode_type_id,    // 解放したラブシーズンのエピソードタイプのID
        released_love_season_episode_type_name,  // 解放したラブシーズンのエピソードタイプの名前
        item_use_campaign_id,    // アイテム使用キャンペーンのID
        campaign_announce_background_file_name,  // キャンペーンお知らせ背景画像ファイル名
        campaign_announce_button_file_name,  // キャンペーンお知らせボタン画像ファイル名
        campaign_announce_deadline,  // キャンペーンお知らせ期限日時
        story_map_badge_flag,    // ストーリーマップバッジ表示フラグ
        present_receivable_count,    // プレゼント受取可能数
        notification,    // お知らせ
        message,    // メッセージ
        flick_banner,    // フリックバナー
        file_name,  // ファイル名
        link,   // リンク
        link_type,  // リンク種別
        appeal_time_release_flag,   // アピール期間解放フラグ
        save_slot_flag, // セーブスロットフラグ
        event_id,   // イベントのID
        event_announce_deadline,    // イベントお知らせ期限日時
        collection_level,    // 図鑑レベル
        previous_collection_level,   // 図鑑レベル解放前
        is_otoko_file_get,   // 男子ファイル獲得したか
        thumbnail_image_file_name,   // サムネイル画像ファイル名
        file_number,     // 男子ファイル番号
        rarity,  // レアリティ
        get_condition_title, // 男子ファイル獲得条件タイトル文言
        get_condition_caption,   // 男子ファイル獲得条件キャプション文言
        return_url, // リダイレクトURL
        event_term_notice_balloon_text,  // イベント開催期間お知らせ吹き出し文言
        event_term_notice_balloon_image_file_name,   // イベント開催期間お知らせ吹き出し画像ファイル名
        judge_term_notice_balloon_text,  // 審査開催期間お知らせ吹き出し文言
        judge_term_notice_balloon_image_file_name,   // 審査開催期間お知らせ吹き出し画像ファイル名
        event_ranking_bonus_list,    // イベントランキングボーナス一覧
        event_ranking_bonus_icon_file_name,  // イベントランキングボーナスアイコン画像ファイル名
        event_ranking_bonus_body,    // イベントランキングボーナス本文
        event_ranking_bonus_rank_max,    // イベントランキングボーナスランクMax
        event_ranking_user_rank,     // イベントランキングユーザランク
        event_ranking_bonus_item_count,  // イベントランキングボーナスアイテム個数
        body,    // 本文
        subject, // タイトル
        stamp_list,  // スタンプリスト
        stamp_x,     // スタンプ座標x
        stamp_y,     // スタンプ座標y
        icon_image_file_name,    // アイコン画像ファイル名
        limit_date,  // 制限時間
        term_time,   // 残り時間
        file_hunt_time_sale_bg_file_name,    // タイムセール背景画像ファイル名
        judge_id,    // 審査のID
        judge_vote_ranking_bonus_item_count, // 審査投票ランキングボーナスアイテム個数
        judge_vote_ranking_user_rank,    // 審査投票ランキングユーザランク
        judge_vote_ranking_bonus_list,   // 審査投票ランキングボーナス一覧
        judge_vote_ranking_bonus_icon_file_name, // 審査投票ランキングボーナスアイコン画像ファイル名
        judge_vote_ranking_bonus_body,   // 審査投票ランキングボーナス本文
        judge_vote_ranking_bonus_rank_max,   // 審査投票クランキングボーナスクランクMax
        event_entry_condition_doubt_number,  // イベントエントリー条件：疑種ナンバー
        user_clear_doubt_number,     // イベントエントリー条件：ユーザーがクリアした疑種ナンバー
        event_entry_condition_season_id,     // イベントエントリー条件：疑種のシーズンID
        user_clear_season_id,    // イベントエントリー条件：ユーザーがクリアした疑種のシーズンID
    }

    /// <summary>
    /// The numbers here are matched against the integer-string key of each popup entry in
    /// CreateMyPagePopupItem. For example, an entry keyed "4" becomes an AnnouncementPopup.
    /// Renumbering a member changes which server key maps to which popup.
    /// </summary>
    enum PopupType
    {
        LoginBonus = 1,     // ログインボーナス取得
        Lead = 2,       // もっと見るライダーポップアップ
        ReceivedBonusMilume = 3,    // ミルム贈呈BOX受取ポップアップ
        Announcement = 4,   // お知らせ
        EarlyClear = 5,     // 早期クリア
        LoveSeasonReleased = 6, // ラブシーズン解放
        Campaign = 7,   // キャンペーン
        EventPopup = 8, // イベント開始やイベント終了が近いことを知らせる
        ZukanLevelUp = 9,   // 図鑑レベルアップ
        DoubtTwoLeadPopup = 10,     // 疑種２がでる
        UnNotifiedCharaFile = 11,   // 未通知の男子ファイル達成
        EventRankingBonusPopup = 12,    // イベントランキングボーナスの受取り
        LimitedLoginBonus = 13,     // 期間限定でログインボーナスの受取り
        FileHuntTimeSalePopup = 14, // ファイル狩りでタイムセールの告知
        BeginnerSetSalePopup = 15,  // 初心者セールパックの告知
        JudgeEntryPopup = 16,       // 審査開始の通知
        JudgeRankingBonusPopup = 17,    // 審査ボーナスの受取り
    }

    public MyPageDao(Action<MyPageDto> callback)
        : base(callback, null)
    {
    }

    protected override IVFCgi Cgi { get { return WebCgi.MyPage; } }
    /// <summary>
    /// Indicator flags for the base class: show is true and hide is false for this request.
    /// </summary>
    protected override Boolean IsShowIndicator { get { return true; } }
    protected override Boolean IsHideIndicator { get { return false; } }

    protected override MyPageDto GetResult(VFJsonDictionary result)
    {
        // Cleared before the popup list is parsed, so a true value left by an earlier response
        // does not carry over. Only the Lead case in CreateMyPagePopupItem sets it back to true.
        SessionManager.MyPage.IsLeadPopupNeed = false;
        SessionManager.Event.EventId = result.GetInt(JsonKey.event_id);

        MyPageDto dto = new MyPageDto();
        // Both objects are created up front because later steps fill EventRejectPopupDto fields
        // and add popups without null checks.
        dto.EventRejectPopupDto = new EventRejectPopupDto();
        dto.MyPagePopupList = new List<IMyPagePopup>();

        // These flags are copied unchanged into the FromWeb fields of the dto.
        dto.AppealTimeReleaseFlagFromWeb = result.GetBool(JsonKey.appeal_time_release_flag);
        dto.SaveSlotFlagFromWeb = result.GetBool(JsonKey.save_slot_flag);
        dto.StoryMapBadgeDisplayFlagFromWeb = result.GetBool(JsonKey.story_map_badge_flag);
        dto.WebViewUrl = result.GetString(JsonKey.return_url);

        dto.EventTermNoticeBalloonText = result.GetString(JsonKey.event_term_notice_balloon_text);
        String eventFileName = result.GetString(JsonKey.event_term_notice_balloon_image_file_name);
        // A texture is created only when a file name is present. For a null or empty name,
        // EventTermNoticeBalloonImageFile is left unset.
        if (!string.IsNullOrEmpty(eventFileName))
        {
            dto.EventTermNoticeBalloonImageFile = new DlTexture(eventFileName);
        }

        dto.JudgeTermNoticeBalloonText = result.GetString(JsonKey.judge_term_notice_balloon_text);
        String judgeFileName = result.GetString(JsonKey.judge_term_notice_balloon_image_file_name);
        // Same rule as the event balloon: no judge balloon texture when the file name is null or
        // empty.
        if (!string.IsNullOrEmpty(judgeFileName))
        {
            dto.JudgeTermNoticeBalloonImageFile = new DlTexture(judgeFileName);
        }

        List<MyPageNoticeBarDto> noticeBarDtoList = new List<MyPageNoticeBarDto>();
        VFJsonDictionary notificationJson = result.GetJsonDic(JsonKey.notification);
        // Each notification value is a nested dictionary. Entries become notice bars in the order
        // SortedKeys yields them, and that order is the order of NoticeBarDtoList.
        foreach (string i in notificationJson.SortedKeys)
        {
            noticeBarDtoList.Add(this.CreateMyPageNoticeBarDto(notificationJson.GetJsonDic(i)));
        }
        dto.NoticeBarDtoList = noticeBarDtoList;

        List<MyPageFlickBannerDto> flickBannerDtoList = new List<MyPageFlickBannerDto>();
        VFJsonDictionary flickBannerJson = result.GetJsonDic(JsonKey.flick_banner);
        // Banners are built the same way as notice bars, one per nested dictionary, in SortedKeys
        // order.
        foreach (string i in flickBannerJson.SortedKeys)
        {
            flickBannerDtoList.Add(this.CreateMyPageFlickBannerDto(flickBannerJson.GetJsonDic(i)));
        }
        dto.FlickBannerDtoList = flickBannerDtoList;

        // The receivable present count goes to the session, not to the dto.
        SessionManager.MyPage.StockReceivableCount = result.GetInt(JsonKey.present_receivable_count);
        // The event's entry requirement is paired with the user's cleared progress, both as a
        // number and as a season.
        dto.EventRejectPopupDto.EventCondition = result.GetInt(JsonKey.event_entry_condition_doubt_number);
        dto.EventRejectPopupDto.UserReaching = result.GetInt(JsonKey.user_clear_doubt_number);
        // The integer is cast straight to SeasonId. A value outside the enum's named members is
        // kept as is, since C# enum casts do not check range.
        dto.EventRejectPopupDto.EventConditionSeasonId = (SeasonId)result.GetInt(JsonKey.event_entry_condition_season_id);
        dto.EventRejectPopupDto.UserReachingSeasonId = (SeasonId)result.GetInt(JsonKey.user_clear_season_id);

        VFJsonDictionary popupList = result.GetJsonDic(JsonKey.popup_display_list);
        // popup_display_list may be absent. In that case the popup list stays empty, apart from a
        // possible NewsPopup added below.
        if (popupList != null)
        {
            foreach (string i in popupList.SortedKeys)
            {
                // Each value holds one popup keyed by its type number. CreateMyPagePopupItem
                // returns null for an unknown type or an empty entry, and that null is added to
                // the list as is.
                dto.MyPagePopupList.Add(this.CreateMyPagePopupItem(popupList.GetJsonDic(i)));
            }
        }

        // NewsPopup is added last, after all server popups. It is added only when it has not been
        // shown in this session, the registration step is past TUTORIAL_CLEAR, and no return_url
        // came back. Any return_url therefore suppresses it.
        if (!SessionManager.MyPage.IsNewsPopupShowed)
        {
            if (SessionManager.UserStatus.RegStep > RegStep.TUTORIAL_CLEAR && string.IsNullOrEmpty(dto.WebViewUrl))
            {
                dto.MyPagePopupList.Add(new NewsPopup());
            }
        }

        return dto;
    }

    private MyPageNoticeBarDto CreateMyPageNoticeBarDto(VFJsonDictionary singleNoticeBarInfo)
    {
        MyPageNoticeBarDto dto = new MyPageNoticeBarDto();
        // Only the message text is taken from each notification entry.
        dto.NoticeBarLabel = singleNoticeBarInfo.GetString(JsonKey.message);

        return dto;
    }

    private MyPageFlickBannerDto CreateMyPageFlickBannerDto(VFJsonDictionary singleFlickBannerInfo)
    {
        MyPageFlickBannerDto dto = new MyPageFlickBannerDto();
        // ".png" is appended unless the name already contains it anywhere. For example,
        // "banner_01" becomes "banner_01.png", while "banner_01.png" is kept.
        dto.FileName = singleFlickBannerInfo.GetString(JsonKey.file_name).Contains(".png") ? singleFlickBannerInfo.GetString(JsonKey.file_name) : singleFlickBannerInfo.GetString(JsonKey.file_name) + ".png";

        // リンク先URL,推移タイプを持っとく
        dto.TransitToward = singleFlickBannerInfo.GetString(JsonKey.link);
        // The link_type integer is cast to TransitType with no range check. It is kept with the
        // link so the banner knows both where and how to transition.
        dto.TransitType = (TransitType)singleFlickBannerInfo.GetInt(JsonKey.link_type);

        return dto;
    }

    /// <summary>
    /// Builds the dto for the UnNotifiedCharaFile popup. The thumbnail name goes into a DlTexture
    /// without ".png" normalisation, and the condition title and caption are wrapped in VFMessage.
    /// </summary>
    private OtokoFileDto CreateCharaFileGainDto(VFJsonDictionary gainCharaFileInfo)
    {
        OtokoFileDto dto = new OtokoFileDto();

        dto.OtokoFileThumbnail = new DlTexture(gainCharaFileInfo.GetString(JsonKey.thumbnail_image_file_name));
        dto.FileNumber = gainCharaFileInfo.GetInt(JsonKey.file_number);
        dto.Rarity = gainCharaFileInfo.GetInt(JsonKey.rarity);
        dto.GetConditionTitle = new VFMessage(gainCharaFileInfo.GetString(JsonKey.get_condition_title));
        dto.GetConditionCaption = new VFMessage(gainCharaFileInfo.GetString(JsonKey.get_condition_caption));

        return dto;
    }

    /// <summary>
    /// Although it loops over SortedKeys, every case returns, so only the first key of an entry is
    /// used. The entry is read as a single popup whose key is its PopupType number as a string. A
    /// non-integer key makes int.Parse throw FormatException, and an entry with no keys reaches the
    /// final return null.
    /// </summary>
    private IMyPagePopup CreateMyPagePopupItem(VFJsonDictionary popupItem)
    {
        foreach (var jsonKey in popupItem.SortedKeys)
        {
            switch (int.Parse(jsonKey))
            {
                case (int)PopupType.LoginBonus:
                    {
                        LoginBonusPopup popup = new LoginBonusPopup();
                        // All three image names follow the same ".png" rule as banners. For
                        // example, "stamp_a" becomes "stamp_a.png".
                        popup.GotItemObjectFileName = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stamp_icon_image_file_name).Contains(".png") ? popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stamp_icon_image_file_name) : popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stamp_icon_image_file_name) + ".png";
                        popup.GotBonusBackgroundFileName = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.got_bonus_background_file_name).Contains(".png") ? popupItem.GetJsonDic(jsonKey).GetString(JsonKey.got_bonus_background_file_name) : popupItem.GetJsonDic(jsonKey).GetString(JsonKey.got_bonus_background_file_name) + ".png";
                        popup.StampCount = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.stamp_count);
                        popup.StampboardFileName = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stampboard_file_name).Contains(".png") ? popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stampboard_file_name) : popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stampboard_file_name) + ".png";
                        popup.CommentSubject = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.subject);
                        //　スタンプリスト構築
                        VFJsonDictionary stampList = popupItem.GetJsonDic(jsonKey).GetJsonDic(JsonKey.stamp_list);
                        List<VFPosition> loginBonusStampPositionList = new List<VFPosition>();
                        List<DlTexture> loginBonusStampTextureList = new List<DlTexture>();
                        foreach (var stampKey in stampList.Keys)
                        {
                            // スタンプ位置
                            VFJsonDictionary thisStamp = stampList.GetJsonDic(stampKey);
                            loginBonusStampPositionList.Add(new VFPosition(thisStamp.GetInt(JsonKey.stamp_x), thisStamp.GetInt(JsonKey.stamp_y), 0));
                            // スタンプテクスチャ
                            String stampTextureName = thisStamp.GetString(JsonKey.icon_image_file_name).Contains(".png") ? thisStamp.GetString(JsonKey.icon_image_file_name) : thisStamp.GetString(JsonKey.icon_image_file_name) + ".png";
                            loginBonusStampTextureList.Add(new DlTexture(stampTextureName));
                        }
                        popup.StampPositionList = loginBonusStampPositionList;
                        popup.StampBoardStampList = loginBonusStampTextureList;
                        return popup;
                    }

                case (int)PopupType.Lead:
                    {
                        // This is the only place after the reset in GetResult that turns the lead
                        // flag on. It happens as soon as a Lead entry is parsed.
                        SessionManager.MyPage.IsLeadPopupNeed = true;
                        LeadPopup popup = new LeadPopup();
                        return popup;
                    }

                case (int)PopupType.ReceivedBonusMilume:
                    {
                        ReceivedBonusMilumePopup popup = new ReceivedBonusMilumePopup();
                        return popup;
                    }

                case (int)PopupType.Announcement:
                    {
                        AnnouncementPopup popup = new AnnouncementPopup();
                        popup.AnnouncementId = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.announcement_id);
                        popup.AnnouncementUrl = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.announcement_url);

                        return popup;
                    }

                case (int)PopupType.EarlyClear:
                    {
                        EarlyClearPopup popup = new EarlyClearPopup();
                        popup.EarlyClearDeadline = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.early_clear_deadline);
                        popup.EarlyClearDoubtIcon = new DlTexture(popupItem.GetJsonDic(jsonKey).GetString(JsonKey.early_clear_episode_icon_file_name));
                        popup.EarlyClearHurdleMilume = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.early_clear_hurdle_milume);
                        // The episode id is written to MyPagePrefs while parsing, before the popup
                        // is ever displayed.
                        MyPagePrefs.ShowedEarlyClearPopupEpisodeId = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.early_clear_episode_id);
                        return popup;
                    }

                case (int)PopupType.LoveSeasonReleased:
                    {
                        LoveSeasonReleasePopup popup = new LoveSeasonReleasePopup();
                        popup.ReleasedLoveSeasonEpisodeTypeId = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.released_love_season_episode_type_id);
                        popup.ReleasedLoveSeasonEpisodeTypeName = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.released_love_season_episode_type_name);
                        return popup;
                    }

                case (int)PopupType.Campaign:
                    {
                        ItemUseCampaignEntryPopup popup = new ItemUseCampaignEntryPopup();
                        popup.ItemUseCampaignId = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.item_use_campaign_id);
                        popup.EntryBackgroundFileName = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.campaign_announce_background_file_name);
                        popup.EntryButtonFileName = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.campaign_announce_button_file_name);
                        // The download directory comes from the campaign id. The background
                        // texture and then the button texture are queued in the Persistent
                        // download directory under it, and that order fixes their indexes in
                        // TextureList.
                        IVFServerDirectory directory = SrcServer.GetCampaignDirectory(popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.item_use_campaign_id));
                        popup.TextureList = new List<IVFTexture>();
                        popup.TextureList.Add(new VFTexture(popupItem.GetJsonDic(jsonKey).GetString(JsonKey.campaign_announce_background_file_name), VFDownloadDirectory.Persistent, directory));
                        popup.TextureList.Add(new VFTexture(popupItem.GetJsonDic(jsonKey).GetString(JsonKey.campaign_announce_button_file_name), VFDownloadDirectory.Persistent, directory));
                        popup.AnnounceDeadline = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.campaign_announce_deadline);
                        return popup;
                    }

                case (int)PopupType.EventPopup:
                    {
                        EventEntryPopup popup = new EventEntryPopup();
                        // No response fields are read here; the popup fills its texture list
                        // itself.
                        popup.SetPopupTextureList();
                        return popup;
                    }

                case (int)PopupType.ZukanLevelUp:
                    {
                        MyPageZukanLevelUpPopup popup = new MyPageZukanLevelUpPopup();
                        // is_otoko_file_get picks the special background, otherwise the normal
                        // one. OtokoFileGainDao makes the same choice.
                        popup.BackgroundTexture = (popupItem.GetJsonDic(jsonKey).GetBool(JsonKey.is_otoko_file_get)) ? MyPageTexture.ZukanLevelUpPopupBGSpecal : MyPageTexture.ZukanLevelUpPopupBGNormal;
                        popup.CurrentLevel = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.collection_level);
                        popup.PreviousLevel = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.previous_collection_level);
                        return popup;
                    }

                case (int)PopupType.UnNotifiedCharaFile:
                    {
                        OtokoFileDto dto = this.CreateCharaFileGainDto(popupItem.GetJsonDic(jsonKey));
                        CharaFileGainPopup popup = new CharaFileGainPopup();
                        popup.Dto = dto;
                        return popup;
                    }

                case (int)PopupType.DoubtTwoLeadPopup:
                    {
                        DoubtTwoLeadPopup popup = new DoubtTwoLeadPopup();
                        return popup;
                    }

                case (int)PopupType.EventRankingBonusPopup:
                    {
                        EventRankingBonusPopup popup = new EventRankingBonusPopup();
                        popup.EventRankingBonusItemCount = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.event_ranking_bonus_item_count);
                        popup.EventRankingUserRank = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.event_ranking_user_rank);
                        // The bonus list is passed on as the raw dictionary, not parsed here.
                        popup.EventRankingBonusList = popupItem.GetJsonDic(jsonKey).GetJsonDic(JsonKey.event_ranking_bonus_list);
                        return popup;
                    }

                case (int)PopupType.LimitedLoginBonus:
                    {
                        // This case repeats the LoginBonus parsing but fills
                        // LimitedLoginBonusStampBoardBuildHelper instead. A change to the stamp
                        // board format must be made in both cases.
                        LimitedLoginBonusStampBoardBuildHelper popup = new LimitedLoginBonusStampBoardBuildHelper();
                        popup.GotItemObjectFileName = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stamp_icon_image_file_name).Contains(".png") ? popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stamp_icon_image_file_name) : popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stamp_icon_image_file_name) + ".png";
                        popup.GotBonusBackgroundFileName = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.got_bonus_background_file_name).Contains(".png") ? popupItem.GetJsonDic(jsonKey).GetString(JsonKey.got_bonus_background_file_name) : popupItem.GetJsonDic(jsonKey).GetString(JsonKey.got_bonus_background_file_name) + ".png";
                        popup.StampCount = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.stamp_count);
                        popup.StampboardFileName = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stampboard_file_name).Contains(".png") ? popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stampboard_file_name) : popupItem.GetJsonDic(jsonKey).GetString(JsonKey.stampboard_file_name) + ".png";
                        popup.CommentSubject = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.subject);
                        //　スタンプリスト構築
                        VFJsonDictionary stampList = popupItem.GetJsonDic(jsonKey).GetJsonDic(JsonKey.stamp_list);
                        List<VFPosition> loginBonusStampPositionList = new List<VFPosition>();
                        List<DlTexture> loginBonusStampTextureList = new List<DlTexture>();
                        foreach (var stampKey in stampList.Keys)
                        {
                            // スタンプ位置
                            VFJsonDictionary thisStamp = stampList.GetJsonDic(stampKey);
                            loginBonusStampPositionList.Add(new VFPosition(thisStamp.GetInt(JsonKey.stamp_x), thisStamp.GetInt(JsonKey.stamp_y), 0));
                            // スタンプテクスチャ
                            String stampTextureName = thisStamp.GetString(JsonKey.icon_image_file_name).Contains(".png") ? thisStamp.GetString(JsonKey.icon_image_file_name) : thisStamp.GetString(JsonKey.icon_image_file_name) + ".png";
                            loginBonusStampTextureList.Add(new DlTexture(stampTextureName));
                        }
                        popup.StampPositionList = loginBonusStampPositionList;
                        popup.StampBoardStampList = loginBonusStampTextureList;
                        return popup;
                    }

                case (int)PopupType.FileHuntTimeSalePopup:
                    {
                        FileHuntTimeSalePopupBuildHelper popup = new FileHuntTimeSalePopupBuildHelper();
                        popup.TimeSaleLimitDate = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.limit_date);
                        popup.TimeSaleTermTime = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.term_time);
                        popup.TimeSaleBackgroundFileName = popupItem.GetJsonDic(jsonKey).GetString(JsonKey.file_hunt_time_sale_bg_file_name);
                        // The directory uses item_use_campaign_id from the time sale entry. The
                        // background name is used without ".png" normalisation.
                        IVFServerDirectory directory = SrcServer.GetCampaignDirectory(popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.item_use_campaign_id));
                        popup.TextureList = new List<IVFTexture>();
                        popup.TextureList.Add(new VFTexture(popupItem.GetJsonDic(jsonKey).GetString(JsonKey.file_hunt_time_sale_bg_file_name), VFDownloadDirectory.Persistent, directory));
                        return popup;
                    }

                case (int)PopupType.BeginnerSetSalePopup:
                    {
                        BeginnerSetSalePopup popup = new BeginnerSetSalePopup();
                        return popup;
                    }

                case (int)PopupType.JudgeEntryPopup:
                    {
                        JudgeEntryPopup popup = new JudgeEntryPopup();
                        popup.SetPopupTextureList();
                        return popup;
                    }

                case (int)PopupType.JudgeRankingBonusPopup:
                    {
                        JudgeRankingBonusPopup popup = new JudgeRankingBonusPopup();
                        popup.JudgeVoteRankingBonusItemCount = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.judge_vote_ranking_bonus_item_count);
                        popup.JudgeVoteRankingUserRank = popupItem.GetJsonDic(jsonKey).GetInt(JsonKey.judge_vote_ranking_user_rank);
                        popup.JudgeVoteRankingBonusList = popupItem.GetJsonDic(jsonKey).GetJsonDic(JsonKey.judge_vote_ranking_bonus_list);
                        return popup;
                    }
                // Numbers with no matching case, such as 0 or 18 and above, yield null.
                default:
                    {
                        return null;
                    }
            }
        }
        return null;
    }
}
