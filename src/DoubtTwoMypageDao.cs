/*
 * Parses the my-page JSON reply into a MyPageDto and, along the way, updates shared state in
 * SessionManager and DoubtTwoMyPagePrefs. GetResult first clears the lead-popup flag and stores
 * the event id. It then copies flags, balloon texts and images, builds the notice-bar and
 * flick-banner lists from keyed sub-dictionaries in SortedKeys order, and fills the event-reject
 * data. Each entry of popup_display_list goes through CreateMyPagePopupItem, which picks a popup
 * class from a numeric type key. A NewsPopup may be appended after all server popups, so when
 * present it is last.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class DoubtTwoMypageDao : AbstractVFHttpConnectDicDao<MyPageDto>
{
    /// <summary>
    /// Member names are the literal JSON keys, so renaming a member changes which key is read. The
    /// same enum serves the top-level reply, the popup entries, the banner entries and the stamp
    /// entries.
    /// </summary>
    private enum JsonKey
    {
        popup_display_list,
        stamp_icon_image_file_name,
        got_bonus_background_file_name,
        stamp_count,
        stampboard_file_name,
        announcement_id,
        announcement_url,
        early_clear_deadline,
        early_clear_episode_id,
        early_clear_episode_icon_file_name,
        early_clear_hurdle_milume,
        released_love_season_episode_type_id,
        released_love_season_episode_type_name,
        item_use_campaign_id,
        campaign_announce_background_file_name,
        campaign_announce_button_file_name,
        campaign_announce_deadline,
        story_map_badge_flag,
        present_receivable_count,
        notification,
        message,
        flick_banner,
        file_name,
        link,
        link_type,
        appeal_time_release_flag,
        save_slot_flag,
        event_id,
        event_announce_deadline,
        collection_level,
        previous_collection_level,
        is_otoko_file_get,
        thumbnail_image_file_name,
        file_number,
        rarity,
        get_condition_title,
        get_condition_caption,
        return_url,
        event_term_notice_balloon_text,
        event_term_notice_balloon_image_file_name,
        judge_term_notice_balloon_text,
        judge_term_notice_balloon_image_file_name,
        event_ranking_bonus_list,
        event_ranking_bonus_icon_file_name,
        event_ranking_bonus_body,
        event_ranking_bonus_rank_max,
        event_ranking_user_rank,
        event_ranking_bonus_item_count,
        body,
        subject,
        stamp_list,
        stamp_x,
        stamp_y,
        icon_image_file_name,
        limit_date,
        term_time,
        file_hunt_time_sale_bg_file_name,
        judge_id,
        judge_vote_ranking_bonus_item_count,
        judge_vote_ranking_user_rank,
        judge_vote_ranking_bonus_list,
        judge_vote_ranking_bonus_icon_file_name,
        judge_vote_ranking_bonus_body,
        judge_vote_ranking_bonus_rank_max,
        event_entry_condition_doubt_number,
        user_clear_doubt_number,
        event_entry_condition_season_id,
        user_clear_season_id,
    }

    /// <summary>
    /// Values are the numeric popup type keys in the reply; CreateMyPagePopupItem matches them by
    /// casting each member to int.
    /// </summary>
    private enum PopupType
    {
        LoginBonus = 1,
        Lead = 2,
        ReceivedBonusMilume = 3,
        Announcement = 4,
        EarlyClear = 5,
        LoveSeasonReleased = 6,
        Campaign = 7,
        EventPopup = 8,
        ZukanLevelUp = 9,
        DoubtTwoLeadPopup = 10,
        UnNotifiedCharaFile = 11,
        EventRankingBonusPopup = 12,
        LimitedLoginBonus = 13,
        FileHuntTimeSalePopup = 14,
        BeginnerSetSalePopup = 15,
        JudgeEntryPopup = 16,
        JudgeRankingBonusPopup = 17
    }

    public DoubtTwoMypageDao(Action<MyPageDto> callback) : base(callback) { }

    protected override IVFCgi Cgi { get { return WebCgi.DoubtTwoMypage; } }
    /// <summary>
    /// This request returns true for show and false for hide, while both appeal requests return
    /// false for both flags.
    /// </summary>
    protected override bool IsShowIndicator { get { return true; } }
    protected override bool IsHideIndicator { get { return false; } }

    /// <summary>
    /// Order matters here. IsLeadPopupNeed is cleared before the popup list is parsed, so only a
    /// Lead entry in this reply sets it back to true. WebViewUrl must be set before the NewsPopup
    /// check at the end, which reads it.
    /// </summary>
    protected override MyPageDto GetResult(VFJsonDictionary result)
    {
        // マイページにくると、リードポップアップが表示される予定なので、初期化する処理を入れる
        SessionManager.MyPage.IsLeadPopupNeed = false;

        // ここで、イベントidを取得する予定
        SessionManager.Event.EventId = result.GetInt(JsonKey.event_id, 0);

        var dto = new MyPageDto();
        // EventRejectPopupDto and MyPagePopupList are created up front because later steps assign
        // into them. Both are therefore non-null even when the reply carries no popups.
        dto.EventRejectPopupDto = new EventRejectPopupDto();
        dto.MyPagePopupList = new List<IMyPagePopup>();


        // 以下はエピ19特有APIで追加された情報
        dto.AppealTimeReleaseFlagFromWeb = result.GetBool(JsonKey.appeal_time_release_flag, false);
        dto.SaveSlotFlagFromWeb = result.GetBool(JsonKey.save_slot_flag, false);
        dto.StoryMapBadgeDisplayFlagFromWeb = result.GetBool(JsonKey.story_map_badge_flag, false);
        // return_url becomes WebViewUrl; a non-empty value keeps the NewsPopup from being appended
        // at the end.
        dto.WebViewUrl = result.GetString(JsonKey.return_url, string.Empty);

        // The text is copied even when no image name follows.
        dto.EventTermNoticeBalloonText = result.GetString(JsonKey.event_term_notice_balloon_text, string.Empty);
        string eventBaloonImage = result.GetString(JsonKey.event_term_notice_balloon_image_file_name, string.Empty);
        // A texture is made only for a non-empty file name; otherwise
        // EventTermNoticeBalloonImageFile is left unassigned.
        if (!string.IsNullOrEmpty(eventBaloonImage))
        {
            dto.EventTermNoticeBalloonImageFile = new DlTexture(eventBaloonImage);
        }

        dto.JudgeTermNoticeBalloonText = result.GetString(JsonKey.judge_term_notice_balloon_text, string.Empty);
        string judgeBaloonImage = result.GetString(JsonKey.judge_term_notice_balloon_image_file_name, string.Empty);
        // Same rule as the event balloon: an empty name yields no DlTexture and leaves
        // JudgeTermNoticeBalloonImageFile unassigned.
        if (!string.IsNullOrEmpty(judgeBaloonImage))
        {
            dto.JudgeTermNoticeBalloonImageFile = new DlTexture(judgeBaloonImage);
        }

        // ここでお知らせバーのリストを作る
        List<MyPageNoticeBarDto> noticeBarDtoList = new List<MyPageNoticeBarDto>();
        // Each child of notification becomes one MyPageNoticeBarDto, and the list order follows
        // SortedKeys.
        VFJsonDictionary noticeBarJsonDic = result.GetJsonDic(JsonKey.notification);
        foreach (string key in noticeBarJsonDic.SortedKeys)
        {
            noticeBarDtoList.Add(CreateMyPageNoticeBarDto(noticeBarJsonDic.GetJsonDic(key)));
        }
        dto.NoticeBarDtoList = noticeBarDtoList;

        // ここでトピックスリストを作る
        List<MyPageFlickBannerDto> flickBannerDtoList = new List<MyPageFlickBannerDto>();
        // Each child of flick_banner becomes one MyPageFlickBannerDto, again in SortedKeys order.
        VFJsonDictionary flickBannerJsonDic = result.GetJsonDic(JsonKey.flick_banner);
        foreach (string key in flickBannerJsonDic.SortedKeys)
        {
            flickBannerDtoList.Add(CreateMyPageFlickBannerDto(flickBannerJsonDic.GetJsonDic(key)));
        }
        dto.FlickBannerDtoList = flickBannerDtoList;

        // This count is kept in the session, not in the DTO.
        SessionManager.MyPage.StockReceivableCount = result.GetInt(JsonKey.present_receivable_count, 0);

        // チャレンジの権利がないユーザーのポップアップ用の情報
        dto.EventRejectPopupDto.EventCondition = result.GetInt(JsonKey.event_entry_condition_doubt_number, 0);
        // The entry requirement and the user's reached value are stored side by side for the
        // reject popup; each falls back to the default 0.
        dto.EventRejectPopupDto.UserReaching = result.GetInt(JsonKey.user_clear_doubt_number, 0);

        // Raw ints are cast straight to SeasonId with no range check, so 0 or an unlisted number
        // becomes a SeasonId value as is.
        dto.EventRejectPopupDto.EventConditionSeasonId = (SeasonId)result.GetInt(JsonKey.event_entry_condition_season_id, 0);
        dto.EventRejectPopupDto.UserReachingSeasonId = (SeasonId)result.GetInt(JsonKey.user_clear_season_id, 0);

        // ここからポップアップリスト作る
        VFJsonDictionary popupTypeList = result.GetJsonDic(JsonKey.popup_display_list);
        // Popups are added only when popup_display_list is present. Each child yields one entry.
        if (popupTypeList != null)
        {
            foreach (string key in popupTypeList.SortedKeys)
            {
                // Building an item can also change state: a Lead entry sets the session flag, and
                // an EarlyClear entry writes prefs.
                dto.MyPagePopupList.Add(CreateMyPagePopupItem(popupTypeList.GetJsonDic(key)));
            }
        }

        // ニュースポップアップは追加するインスタンスが特殊なのでAPI返還した後に追加処理するようにする
        // 現状は帰還URLが無い want211のみは未対応したいのでその条件も追加する
        if (!SessionManager.MyPage.IsNewsPopupShowed &&
            (int)SessionManager.UserStatus.RegStep > 180 &&
            string.IsNullOrEmpty(dto.WebViewUrl))
        {
            // 最後に追加する
            dto.MyPagePopupList.Add(new NewsPopup());
        }

        // At this point the list holds the server popups in SortedKeys order. A NewsPopup comes
        // last only when news was not yet shown, RegStep is above 180 and return_url was empty.
        return dto;
    }

    /// <summary>
    /// Only the message key is read, so a missing message gives an empty label.
    /// </summary>
    private MyPageNoticeBarDto CreateMyPageNoticeBarDto(VFJsonDictionary singleNoticeBarInfo)
    {
        MyPageNoticeBarDto dto = new MyPageNoticeBarDto();
        dto.NoticeBarLabel = singleNoticeBarInfo.GetString(JsonKey.message, string.Empty);

        return dto;
    }

    private MyPageFlickBannerDto CreateMyPageFlickBannerDto(VFJsonDictionary singleFlickBannerInfo)
    {
        MyPageFlickBannerDto dto = new MyPageFlickBannerDto();
        // .png is appended only when the name does not already contain .png anywhere: "banner"
        // becomes "banner.png", "banner.png" is kept, and an empty name becomes ".png".
        dto.FileName = singleFlickBannerInfo.GetString(JsonKey.file_name, string.Empty).Contains(".png") ? (singleFlickBannerInfo.GetString(JsonKey.file_name, string.Empty)) : (singleFlickBannerInfo.GetString(JsonKey.file_name, string.Empty) + ".png");
        dto.TransitToward = singleFlickBannerInfo.GetString(JsonKey.link, string.Empty);
        // link_type is cast to TransitType unchecked, with the default 0 when it is absent.
        dto.TransitType = (TransitType)singleFlickBannerInfo.GetInt(JsonKey.link_type, 0);

        return dto;
    }

    // 増えたお漫画用のDtoを作成する関数
    private OtokoFileDto CreateCharaFileGainDto(VFJsonDictionary gainCharaFileInfo)
    {
        // Every field comes from the one popup sub-dictionary. The thumbnail is wrapped in a
        // DlTexture and the title and caption in VFMessage even when the strings are empty.
        OtokoFileDto dto = new OtokoFileDto();
        dto.OtokoFileThumbnail = new DlTexture(gainCharaFileInfo.GetString(JsonKey.thumbnail_image_file_name, string.Empty)); // サムネイル画像
        dto.FileNumber = gainCharaFileInfo.GetInt(JsonKey.file_number, 0); // 図鑑番号
        dto.Rarity = gainCharaFileInfo.GetInt(JsonKey.rarity, 0); // レアリティ
        dto.GetConditionTitle = new VFMessage(gainCharaFileInfo.GetString(JsonKey.get_condition_title, string.Empty)); // 取得条件タイトル
        dto.GetConditionCaption = new VFMessage(gainCharaFileInfo.GetString(JsonKey.get_condition_caption, string.Empty)); // 取得条件内容

        return dto;
    }

    /// <summary>
    /// マイページポップアップリストの中身の個別アイテムを生成
    /// </summary>
    /// <param name="popupItem">ポップアップアイテム</param>
    /// <returns>生成した、ポップアップアイテムのデータ</returns>
    private IMyPagePopup CreateMyPagePopupItem(VFJsonDictionary popupItem)
    {
        // Although this is a loop, every case returns, so only the first key in SortedKeys decides
        // the popup. Other keys in the same item are ignored.
        foreach (string key in popupItem.SortedKeys)
        {
            // Keys must be numeric strings, because int.Parse throws a FormatException for
            // anything else. For example, key "7" selects Campaign and key "1" selects LoginBonus.
            switch (int.Parse(key))
            {
                // ポップアップ種別は数値キーから取る
                //  1 :ログインボーナスポップアップ
                //  2 :リードポップアップ
                //  3 :受け取ったミルネ
                //  4 :お知らせポップアップ
                //  7 :アイテム試用 Campaignポップアップ
                //  16:審判カードエントリーポップアップ
                case (int)PopupType.LoginBonus:
                    LoginBonusPopup loginBonusPopup = new LoginBonusPopup();
                    // Each image name follows the same .png rule as the flick banners. The
                    // sub-dictionary is looked up again for every read.
                    loginBonusPopup.GotItemObjectFileName = popupItem.GetJsonDic(key).GetString(JsonKey.stamp_icon_image_file_name, string.Empty).Contains(".png") ? (popupItem.GetJsonDic(key).GetString(JsonKey.stamp_icon_image_file_name, string.Empty)) : (popupItem.GetJsonDic(key).GetString(JsonKey.stamp_icon_image_file_name, string.Empty) + ".png");
                    loginBonusPopup.GotBonusBackgroundFileName = popupItem.GetJsonDic(key).GetString(JsonKey.got_bonus_background_file_name, string.Empty).Contains(".png") ? (popupItem.GetJsonDic(key).GetString(JsonKey.got_bonus_background_file_name, string.Empty)) : (popupItem.GetJsonDic(key).GetString(JsonKey.got_bonus_background_file_name, string.Empty) + ".png");
                    loginBonusPopup.StampCount = popupItem.GetJsonDic(key).GetInt(JsonKey.stamp_count, 0);
                    loginBonusPopup.StampboardFileName = popupItem.GetJsonDic(key).GetString(JsonKey.stampboard_file_name, string.Empty).Contains(".png") ? (popupItem.GetJsonDic(key).GetString(JsonKey.stampboard_file_name, string.Empty)) : (popupItem.GetJsonDic(key).GetString(JsonKey.stampboard_file_name, string.Empty) + ".png");
                    loginBonusPopup.CommentSubject = popupItem.GetJsonDic(key).GetString(JsonKey.subject, string.Empty);
                    VFJsonDictionary stampJsonDic = popupItem.GetJsonDic(key).GetJsonDic(JsonKey.stamp_list);
                    List<VFPosition> stampPositionList = new List<VFPosition>();
                    List<DlTexture> stampIconList = new List<DlTexture>();
                    // Stamps are read in Keys order, not SortedKeys. Each stamp adds its position
                    // and its icon in the same iteration, so index i of StampPositionList and
                    // StampBoardStampList describes the same stamp.
                    foreach (string stampKey in stampJsonDic.Keys)
                    {
                        VFJsonDictionary singleStampInfo = stampJsonDic.GetJsonDic(stampKey);

                        // stamp_x and stamp_y become the position with the third coordinate fixed
                        // at 0. For example, x 120 and y 40 give (120, 40, 0).
                        stampPositionList.Add(new VFPosition(singleStampInfo.GetInt(JsonKey.stamp_x, 0), singleStampInfo.GetInt(JsonKey.stamp_y, 0), 0f));
                        string iconFilename = singleStampInfo.GetString(JsonKey.icon_image_file_name, string.Empty).Contains(".png") ? (singleStampInfo.GetString(JsonKey.icon_image_file_name, string.Empty)) : (singleStampInfo.GetString(JsonKey.icon_image_file_name, string.Empty) + ".png");
                        stampIconList.Add(new DlTexture(iconFilename));
                    }
                    loginBonusPopup.StampPositionList = stampPositionList;
                    loginBonusPopup.StampBoardStampList = stampIconList;
                    return loginBonusPopup;

                case (int)PopupType.Lead:
                    // This sets again the session flag that GetResult cleared before parsing, so
                    // it ends true only when this reply lists a Lead popup.
                    SessionManager.MyPage.IsLeadPopupNeed = true;
                    LeadPopup leadPopup = new LeadPopup();

                    return leadPopup;

                case (int)PopupType.ReceivedBonusMilume:
                    // No fields are read for this type; only a new instance is returned.
                    ReceivedBonusMilumePopup receivedBonusMilumePopup = new ReceivedBonusMilumePopup();

                    return receivedBonusMilumePopup;

                case (int)PopupType.Announcement:
                    AnnouncementPopup announcementPopup = new AnnouncementPopup();
                    // The id falls back to 0 and the URL to an empty string when the keys are
                    // missing.
                    announcementPopup.AnnouncementId = popupItem.GetJsonDic(key).GetInt(JsonKey.announcement_id, 0);
                    announcementPopup.AnnouncementUrl = popupItem.GetJsonDic(key).GetString(JsonKey.announcement_url, string.Empty);

                    return announcementPopup;

                case (int)PopupType.EarlyClear:
                    DoubtTwoEarlyClearPopup earlyClearPopup = new DoubtTwoEarlyClearPopup();
                    earlyClearPopup.EarlyClearDeadline = popupItem.GetJsonDic(key).GetString(JsonKey.early_clear_deadline, string.Empty);
                    // A DlTexture is created even when the icon name is empty.
                    earlyClearPopup.EarlyClearDoubtIcon = new DlTexture(popupItem.GetJsonDic(key).GetString(JsonKey.early_clear_episode_icon_file_name, string.Empty));
                    earlyClearPopup.EarlyClearHurdleMilume = popupItem.GetJsonDic(key).GetInt(JsonKey.early_clear_hurdle_milume, 0);
                    // The early-clear episode id is written to DoubtTwoMyPagePrefs at parse time,
                    // as a side effect of building this popup.
                    DoubtTwoMyPagePrefs.ShowedEarlyClearPopupEpisodeId = popupItem.GetJsonDic(key).GetInt(JsonKey.early_clear_episode_id, 0);

                    return earlyClearPopup;

                case (int)PopupType.LoveSeasonReleased:
                    LoveSeasonReleasePopup loveSeasonReleasePopup = new LoveSeasonReleasePopup();
                    loveSeasonReleasePopup.ReleasedLoveSeasonEpisodeTypeId = popupItem.GetJsonDic(key).GetInt(JsonKey.released_love_season_episode_type_id, 0);
                    loveSeasonReleasePopup.ReleasedLoveSeasonEpisodeTypeName = popupItem.GetJsonDic(key).GetString(JsonKey.released_love_season_episode_type_name, string.Empty);

                    return loveSeasonReleasePopup;

                case (int)PopupType.Campaign:
                    // アイテム試用 Campaignポップアップ
                    ItemUseCampaignEntryPopup itemUsePopup = new ItemUseCampaignEntryPopup();
                    itemUsePopup.ItemUseCampaignId = popupItem.GetJsonDic(key).GetInt(JsonKey.item_use_campaign_id, 0);
                    itemUsePopup.EntryBackgroundFileName = popupItem.GetJsonDic(key).GetString(JsonKey.campaign_announce_background_file_name, string.Empty);
                    itemUsePopup.EntryButtonFileName = popupItem.GetJsonDic(key).GetString(JsonKey.campaign_announce_button_file_name, string.Empty);

                    // The campaign directory comes from item_use_campaign_id. Both textures are
                    // created with VFDownloadDirectory.Persistent and that directory, while the
                    // same file names are also kept in EntryBackgroundFileName and
                    // EntryButtonFileName.
                    var itemUseLannezoServerDir = SrcServer.GetCampaignDirectory(popupItem.GetJsonDic(key).GetInt(JsonKey.item_use_campaign_id, 0));
                    itemUsePopup.TextureList = new List<IVFTexture>();
                    itemUsePopup.TextureList.Add(new VFTexture(popupItem.GetJsonDic(key).GetString(JsonKey.campaign_announce_background_file_name, string.Empty), VFDownloadDirectory.Persistent, itemUseLannezoServerDir));
                    itemUsePopup.TextureList.Add(new VFTexture(popupItem.GetJsonDic(key).GetString(JsonKey.campaign_announce_button_file_name, string.Empty), VFDownloadDirectory.Persistent, itemUseLannezoServerDir));
                    itemUsePopup.AnnounceDeadline = popupItem.GetJsonDic(key).GetString(JsonKey.campaign_announce_deadline, string.Empty);


                    return itemUsePopup;

                case (int)PopupType.EventPopup:
                    EventEntryPopup eventEntryPopup = new EventEntryPopup();
                    // No JSON fields are read; SetPopupTextureList is called on the new popup
                    // before it is returned.
                    eventEntryPopup.SetPopupTextureList();
                    return eventEntryPopup;

                case (int)PopupType.ZukanLevelUp:
                    MyPageZukanLevelUpPopup levelUpPopup = new MyPageZukanLevelUpPopup();
                    // When is_otoko_file_get is true, the special background is used; when it is
                    // false or missing, the normal one is used.
                    levelUpPopup.BackgroundTexture = popupItem.GetJsonDic(key).GetBool(JsonKey.is_otoko_file_get, false) ? MyPageTexture.ZukanLevelUpPopupBGSpecal : MyPageTexture.ZukanLevelUpPopupBGNormal;
                    levelUpPopup.CurrentLevel = popupItem.GetJsonDic(key).GetInt(JsonKey.collection_level, 0);
                    levelUpPopup.PreviousLevel = popupItem.GetJsonDic(key).GetInt(JsonKey.previous_collection_level, 0);

                    return levelUpPopup;


                case (int)PopupType.UnNotifiedCharaFile:
                    // 増えたお漫画のポップアップ用
                    OtokoFileDto otokoFileDto = CreateCharaFileGainDto(popupItem.GetJsonDic(key));
                    CharaFileGainPopup fileGainPopup = new CharaFileGainPopup();
                    fileGainPopup.Dto = otokoFileDto;

                    return fileGainPopup;

                case (int)PopupType.EventRankingBonusPopup:
                    EventRankingBonusPopup eventRankingBonusPopup = new EventRankingBonusPopup();
                    eventRankingBonusPopup.EventRankingBonusItemCount = popupItem.GetJsonDic(key).GetInt(JsonKey.event_ranking_bonus_item_count, 0);
                    eventRankingBonusPopup.EventRankingUserRank = popupItem.GetJsonDic(key).GetInt(JsonKey.event_ranking_user_rank, 0);
                    // The bonus list is passed on as the raw sub-dictionary and is not parsed
                    // here.
                    eventRankingBonusPopup.EventRankingBonusList = popupItem.GetJsonDic(key).GetJsonDic(JsonKey.event_ranking_bonus_list);

                    return eventRankingBonusPopup;

                case (int)PopupType.LimitedLoginBonus:
                    // This is parsed the same way as LoginBonus, including the Keys-order stamp
                    // loop, but into LimitedLoginBonusStampBoardBuildHelper. Keep both branches in
                    // step when changing either one.
                    LimitedLoginBonusStampBoardBuildHelper limitedLoginBonusPopup = new LimitedLoginBonusStampBoardBuildHelper();
                    limitedLoginBonusPopup.GotItemObjectFileName = popupItem.GetJsonDic(key).GetString(JsonKey.stamp_icon_image_file_name, string.Empty).Contains(".png") ? (popupItem.GetJsonDic(key).GetString(JsonKey.stamp_icon_image_file_name, string.Empty)) : (popupItem.GetJsonDic(key).GetString(JsonKey.stamp_icon_image_file_name, string.Empty) + ".png");
                    limitedLoginBonusPopup.GotBonusBackgroundFileName = popupItem.GetJsonDic(key).GetString(JsonKey.got_bonus_background_file_name, string.Empty).Contains(".png") ? (popupItem.GetJsonDic(key).GetString(JsonKey.got_bonus_background_file_name, string.Empty)) : (popupItem.GetJsonDic(key).GetString(JsonKey.got_bonus_background_file_name, string.Empty) + ".png");
                    limitedLoginBonusPopup.StampCount = popupItem.GetJsonDic(key).GetInt(JsonKey.stamp_count, 0);
                    limitedLoginBonusPopup.StampboardFileName = popupItem.GetJsonDic(key).GetString(JsonKey.stampboard_file_name, string.Empty).Contains(".png") ? (popupItem.GetJsonDic(key).GetString(JsonKey.stampboard_file_name, string.Empty)) : (popupItem.GetJsonDic(key).GetString(JsonKey.stampboard_file_name, string.Empty) + ".png");
                    limitedLoginBonusPopup.CommentSubject = popupItem.GetJsonDic(key).GetString(JsonKey.subject, string.Empty);
                    VFJsonDictionary stampJsonDicLD = popupItem.GetJsonDic(key).GetJsonDic(JsonKey.stamp_list);
                    List<VFPosition> stampPositionListLD = new List<VFPosition>();
                    List<DlTexture> stampIconListLD = new List<DlTexture>();
                    foreach (string stampKey in stampJsonDicLD.Keys)
                    {
                        VFJsonDictionary singleStampInfo = stampJsonDicLD.GetJsonDic(stampKey);
                        stampPositionListLD.Add(new VFPosition(singleStampInfo.GetInt(JsonKey.stamp_x, 0), singleStampInfo.GetInt(JsonKey.stamp_y, 0), 0f));
                        string iconFilename = singleStampInfo.GetString(JsonKey.icon_image_file_name, string.Empty).Contains(".png") ? (singleStampInfo.GetString(JsonKey.icon_image_file_name, string.Empty)) : (singleStampInfo.GetString(JsonKey.icon_image_file_name, string.Empty) + ".png");
                        stampIconListLD.Add(new DlTexture(iconFilename));
                    }
                    limitedLoginBonusPopup.StampPositionList = stampPositionListLD;
                    limitedLoginBonusPopup.StampBoardStampList = stampIconListLD;
                    return limitedLoginBonusPopup;

                case (int)PopupType.FileHuntTimeSalePopup:
                    var fileHuntTimeSaleHelper = new FileHuntTimeSalePopupBuildHelper();
                    fileHuntTimeSaleHelper.TimeSaleLimitDate = popupItem.GetJsonDic(key).GetString(JsonKey.limit_date, string.Empty);
                    fileHuntTimeSaleHelper.TimeSaleTermTime = popupItem.GetJsonDic(key).GetString(JsonKey.term_time, string.Empty);
                    fileHuntTimeSaleHelper.TimeSaleBackgroundFileName = popupItem.GetJsonDic(key).GetString(JsonKey.file_hunt_time_sale_bg_file_name, string.Empty);

                    // The directory comes from item_use_campaign_id, the same key the Campaign
                    // case reads. The default 0 is passed when the key is absent.
                    var serverDirectory = SrcServer.GetCampaignDirectory(popupItem.GetJsonDic(key).GetInt(JsonKey.item_use_campaign_id, 0));
                    fileHuntTimeSaleHelper.TextureList = new List<IVFTexture>();
                    fileHuntTimeSaleHelper.TextureList.Add(new VFTexture(popupItem.GetJsonDic(key).GetString(JsonKey.file_hunt_time_sale_bg_file_name, string.Empty), VFDownloadDirectory.Persistent, serverDirectory));

                    return fileHuntTimeSaleHelper;

                case (int)PopupType.BeginnerSetSalePopup:
                    // This popup gets no data from the reply.
                    return new BeginnerSetSalePopup();

                case (int)PopupType.JudgeEntryPopup:
                    JudgeEntryPopup judgeEntryPopup = new JudgeEntryPopup();
                    // As with EventPopup, no JSON is read; only SetPopupTextureList is called.
                    judgeEntryPopup.SetPopupTextureList();
                    return judgeEntryPopup;

                case (int)PopupType.JudgeRankingBonusPopup:
                    JudgeRankingBonusPopup judgeRankingBonusPopup = new JudgeRankingBonusPopup();
                    judgeRankingBonusPopup.JudgeVoteRankingBonusItemCount = popupItem.GetJsonDic(key).GetInt(JsonKey.judge_vote_ranking_bonus_item_count, 0);
                    judgeRankingBonusPopup.JudgeVoteRankingUserRank = popupItem.GetJsonDic(key).GetInt(JsonKey.judge_vote_ranking_user_rank, 0);
                    // The bonus list stays a raw sub-dictionary, as in the event ranking case.
                    judgeRankingBonusPopup.JudgeVoteRankingBonusList = popupItem.GetJsonDic(key).GetJsonDic(JsonKey.judge_vote_ranking_bonus_list);

                    return judgeRankingBonusPopup;

                // Any type value without a case here returns null, and GetResult adds that null to
                // the list unchanged.
                default:
                    return null;
            }
        }
        // Reached only when the item has no keys at all.
        return null;
    }
}
