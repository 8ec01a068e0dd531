/*
 * Defines the client's catalog of server requests. Each public static readonly field holds one
 * shared instance of a private nested AbstractVFCgi subclass. ErrorSendCgi is the exception: it is
 * public and has no registry field. Each descriptor supplies a Directory, a Name made of an
 * endpoint file plus a query string, and usually a Params dictionary. Most Params getters start
 * from CreateCommonParam and add values read from SessionManager, the Prefs classes or
 * VFDeviceInfo. Name, Params and the access-code properties are recomputed on every read, and
 * several Name getters switch endpoints by season or story flags, so the session fields a
 * descriptor reads must be set before a request reads it.
 */
using LANNEZO.Core;

/// <summary>
/// C# runs these static field initializers in textual order. DEVICE_UID and PROJECT_VERSION are
/// therefore filled before any descriptor instance is created. The nested classes declare no
/// constructors of their own, so session state is consulted only inside their Name and Params
/// getters and the access-code properties. A descriptor can safely be created at type
/// initialization, long before the session holds any story, event or judge data.
/// </summary>
public static class WebCgi
{
    /// <summary>
    /// Being const, this value is compiled into every use. It travels in four places: as
    /// platform_id in CreateCommonParam, as pf in AccessCodeCommon, encrypted as pf in
    /// AccessCodeCommonEncrypt, and inside the encrypted ada blob that InquireCgi builds. Changing
    /// it changes all four at once.
    /// </summary>
    public const string PLATFORM_ID = "9";

    /// <summary>
    /// Read once from VFDeviceInfo.Vid when the type initializes, then reused by every
    /// CreateCommonParam call. It is public and not readonly, so any later assignment changes
    /// device_uid for all later requests. UserIdCreate, IncentiveCampaignActivationCgi and
    /// IncentiveConversionCgi instead read VFDeviceInfo.Vid directly at request time.
    /// </summary>
    public static string DEVICE_UID = VFDeviceInfo.Vid;
    /// <summary>
    /// Captured at type initialization like DEVICE_UID. It is sent as project_version in every
    /// CreateCommonParam dictionary and, encrypted, as the pj query key of AccessCodeCommonEncrypt.
    /// It does not appear in AccessCodeCommon.
    /// </summary>
    public static string PROJECT_VERSION = VFDeviceInfo.AppliVersion;


    #region 課金関連
    /// <summary>
    /// One instance per endpoint is shared by every caller. This works because each Params getter
    /// builds a fresh dictionary on each read instead of caching one, so no request sees keys left
    /// over from an earlier request through the same descriptor.
    /// </summary>
    public static readonly IVFCgi CoinShopList = new CoinShopListCgi();
    #endregion

    #region 来店関連
    /// <summary>
    /// Like CoinShopList, this descriptor sends only the common parameters plus season_id.
    /// </summary>
    public static readonly IVFCgi TicketShopList = new TicketShopListCgi();
    #endregion

    #region ガチャ関連
    public static readonly IVFCgi MotedoShopList = new MotedoShopListCgi();
    #endregion
    
    #region イベントガチャ
    public static readonly IVFCgi EventMotedoShopList = new EventMotedoShopListCgi();
    #endregion

    #region 携帯移行
    /// <summary>
    /// The transfer request reads SessionManager.UserStatus.TmpTrasferId when its Params are built,
    /// so that temporary id must be stored before the request reads them.
    /// </summary>
    public static readonly IVFCgi TransferSetting = new TransferSettingCgi();
    #endregion

    #region 購入
    /// <summary>
    /// These two entries sit under WebRoot but use the encrypted query string, and their Params do
    /// not start from CreateCommonParam. PurchaseStart sends an empty body, and PurchaseEnd sends
    /// only season_id.
    /// </summary>
    public static readonly IVFCgi PurchaseStart = new PurchaseStartCgi();
    public static readonly IVFCgi PurchaseEnd = new PurchaseEndCgi();
    #endregion

    #region 個人ファイル受付
    /// <summary>
    /// Both entries send entry_execute_flag and season_id. They differ in endpoint and in which
    /// session section supplies the flag: Event for the first, Judge for the second.
    /// </summary>
    public static readonly IVFCgi EventEntryStatus = new EventEntryStatusCgi();
    public static readonly IVFCgi JudgeEntryStatus = new JudgeEntryStatusCgi();
    #endregion

    #region ガチャ
    /// <summary>
    /// MotedoExchange sends motedo_rate_id together with season_id. EventMotedoExchange sends only
    /// event_motedo_rate_id on top of the common keys.
    /// </summary>
    public static readonly IVFCgi MotedoExchange = new MotedoExchangeCgi();
    public static readonly IVFCgi EventMotedoExchange = new EventMotedoExchangeCgi();
    #endregion

    #region ステータスポップアップ
    public static readonly IVFCgi StatusPopupDoubtPart = new StatusPopupDoubtPartCgi();
    public static readonly IVFCgi StatusPopupLovePart = new StatusPopupLovePartCgi();
    #endregion

    #region エピソード選択
    /// <summary>
    /// StoryEpisodeDetailList takes its episode from SessionManager.Shop.EpisodeId. Most other
    /// episode-based descriptors read SessionManager.Story.EpisodeId.
    /// </summary>
    public static readonly IVFCgi StoryEpisodeList = new StoryEpisodeListCgi();
    public static readonly IVFCgi StoryEpisodeDetailList = new StoryEpisodeDetailListCgi();
    #endregion

    #region ショップ購入
    public static readonly IVFCgi StoryEpilogueExchange = new StoryEpilogueExchangeCgi();
    public static readonly IVFCgi StoryEpisodeExchange = new StoryEpisodeExchangeCgi();
    #endregion

    #region コイン情報
    public static readonly IVFCgi PossessionCoin = new PossessionCoinCgi();
    #endregion

    #region ストリーム
    /// <summary>
    /// All three choose their endpoint file at read time from the current season and story flags.
    /// Name and Params can therefore differ from one call to the next even though the instance is
    /// the same.
    /// </summary>
    public static readonly IVFCgi StoryStart = new StoryStartCgi();
    public static readonly IVFCgi StoryEnd = new StoryEndCgi();
    public static readonly IVFCgi SelectStoryStart = new SelectStoryStartCgi();
    #endregion

    #region ショップ
    public static readonly IVFCgi UseTicket = new UseTicketCgi();
    #endregion

    #region 素材ダウンロード
    /// <summary>
    /// Only DownloadList switches endpoints. The episode, event-episode and character-file lists
    /// each have one fixed endpoint and one identifying parameter.
    /// </summary>
    public static readonly IVFCgi DownloadList = new DownloadListCgi();
    public static readonly IVFCgi EpisodeDownloadList = new EpisodeDownloadListCgi();
    public static readonly IVFCgi EventEpisodeDownloadList = new EventEpisodeDownloadListCgi();
    public static readonly IVFCgi OtokoFileDownloadList = new OtokoFileDownloadListCgi();
    #endregion

    #region 登場男子アルバム
    /// <summary>
    /// The field name differs from its class name, GetAlbumStillCgi. Code that searches by either
    /// name should look for both.
    /// </summary>
    public static readonly IVFCgi AlbumList = new GetAlbumStillCgi();
    #endregion
    
    #region 受信BOX
    /// <summary>
    /// Both descriptors target stock_receive_api.php. The whole-receive variant differs only in
    /// adding the u_stock_id list to the common parameters.
    /// </summary>
    public static readonly IVFCgi ReceiveBoxList = new GetReceiveBoxCgi();
    public static readonly IVFCgi ReceiveBoxWholeReceive = new ReceiveBoxWholeReceivexCgi();
    #endregion
    
    #region 再開データ取得
    public static readonly IVFCgi SaveSlotList = new GetSaveSlotCgi();
    #endregion

    #region 初期登録名受付
    public static readonly IVFCgi NameSetting = new NameSettingCgi();
    #endregion

    #region StoryMap
    public static readonly IVFCgi StoryMapDoubt        = new StoryMapDoubtCgi();
    public static readonly IVFCgi StoryMapDoubtEndSetPurchase        = new StoryMapDoubtEndSetPurchaseCgi();
    public static readonly IVFCgi StoryMapLove         = new StoryMapLoveCgi();
    public static readonly IVFCgi StoryMapEvent        = new StoryMapEventCgi();
    public static readonly IVFCgi EventStorymapDetail = new StoryMapEventDetailCgi();
    #endregion

    #region マイページ
    /// <summary>
    /// MyPage and StatusUpdate share mypage_api.php. StatusUpdate always sends popup_display_flag 0
    /// and omits story_id.
    /// </summary>
    public static readonly IVFCgi MyPage = new MyPageCgi();
    public static readonly IVFCgi StatusUpdate = new StatusUpdateCgi();
    #endregion

    #region common
    /// <summary>
    /// The field name TopCgi, the class UserIdCreate and the endpoint top_api.php are three
    /// different names for the same request. This request carries the device registration data,
    /// such as token, OS, model, identifiers, registration step, time and language.
    /// </summary>
    public static readonly IVFCgi TopCgi = new UserIdCreate();
    #endregion
    
    #region common
    /// <summary>
    /// This descriptor differs from the rest. Its directory is chosen by the configured environment
    /// rather than ApServer, its Name has no access code, and it disables encryption and POST.
    /// </summary>
    public static readonly IVFCgi Banner = new BannerCgi();
    #endregion

    #region 疑惑の時間
    public static readonly IVFCgi AppealStart = new AppealStartCgi();
    public static readonly IVFCgi EventAppealStart = new EventAppealStartCgi();
    public static readonly IVFCgi DoubtTwoAppealStart = new DoubtTwoAppealStartCgi();
    public static readonly IVFCgi AppealEnd = new AppealEndCgi();
    public static readonly IVFCgi EventAppealEnd = new EventAppealEndCgi();
    public static readonly IVFCgi DoubtTwoAppealEnd = new DoubtTwoAppealEndCgi();
    #endregion
    
    #region スタミナ
    public static readonly IVFCgi StaminaRecover = new StaminaRecoverCgi();
    #endregion

    #region インセンティブ
    public static readonly IVFCgi IncentiveCampaign = new IncentiveCampaignCgi();
    public static readonly IVFCgi IncentiveCampaignActivation = new IncentiveCampaignActivationCgi();
    public static readonly IVFCgi IncentiveConversionPoint = new IncentiveConversionCgi();
    #endregion
    
    #region 実績
    public static readonly IVFCgi Achievement = new AchievementCgi();
    #endregion
    
    #region 総合エピローグ
    public static readonly IVFCgi EpilogueSelect = new EpilogueSelectCgi();
    #endregion
    
    #region エンド情報
    public static readonly IVFCgi EndInfo = new EndInfoCgi();
    public static readonly IVFCgi LovePartEndInfo = new LovePartEndInfoCgi();
    #endregion

    #region html
    /// <summary>
    /// The entries in this region override neither Params, EncryptType nor IsPost. They are
    /// identified only through Directory and a Name ending in AccessCodeCommonEncrypt.
    /// </summary>
    public static readonly IVFCgi HelpAndFaq = new HelpAndFaqHtml();
    public static readonly IVFCgi HowToPlay = new HowToPlayHtml();
    public static readonly IVFCgi StoryHowToPlay = new StoryHowToPlayHtml();
    public static readonly IVFCgi ShopBargainAttention = new ShopBargainAttentionHtml();
    public static readonly IVFCgi News = new NewsHtml();
    public static readonly IVFCgi EventInfo = new EventInfoHtml();
    #endregion

    #region 問い合わせ
    /// <summary>
    /// Inquire builds its own parameter set. The user id and platform id are wrapped, encrypted,
    /// inside a single ada value rather than sent as separate keys.
    /// </summary>
    public static readonly IVFCgi Inquire = new InquireCgi();
    #endregion

    #region フリックバナーから表示する画面
    public static readonly IVFCgi FlickBannerToWeb = new FlickBannerToWebCgi();
    #endregion

    #region ストーリーキャラプロフィール
    public static readonly IVFCgi StoryCharacterProfile = new StoryCharacterProfileCgi();
    public static readonly IVFCgi DoubtTwoStoryCharacterProfile = new DoubtTwoStoryCharacterProfileCgi();
    #endregion

    #region イベント実績
    public static readonly IVFCgi EventAchievement = new EventAchievementCgi();
    #endregion

    #region OtokoFileGain
    public static readonly IVFCgi OtokoFileGain = new OtokoFileGainCgi();
    #endregion
    
    #region CharaFileGain
    public static readonly IVFCgi CharaFileGain = new CharaFileGainCgi();
    #endregion
    #region イベントマイページ
    public static readonly IVFCgi EventMypage = new EventMypageCgi();
    /// <summary>
    /// The class name spelling EvenetEndStatusPopupApi is used as is. The request sends
    /// SessionManager.Event.ConfirmEventId under m_event_id together with season_id.
    /// </summary>
    public static readonly IVFCgi EvenetEndStatusPopup = new EvenetEndStatusPopupApi();
    #endregion

    #region 男子図鑑
    /// <summary>
    /// The four collection descriptors all send season_id. OtokoZukanNewMark also sends a character
    /// file id, and ZukanRanking also sends a ranking border as target_range_type.
    /// </summary>
    public static readonly IVFCgi OtokoZukan = new OtokoZukanCgi();
    public static readonly IVFCgi OtokoZukanNewMark = new OtokoZukanNewMarkCgi();
    public static readonly IVFCgi ZukanLevelNewMark = new ZukanLevelNewMarkCgi();
    public static readonly IVFCgi ZukanRanking = new ZukanRankingCgi();
    #endregion

    #region イベントエンド分岐
    public static readonly IVFCgi EventEndSelect = new EventEndSelectCgi();
    #endregion
    
    #region Policy同意リクエスト
    /// <summary>
    /// Neither entry in this region adds anything beyond CreateCommonParam.
    /// </summary>
    public static readonly IVFCgi EventRoundRequest = new EventRoundRequestCgi();
    public static readonly IVFCgi Policy = new PolicyCgi();
    #endregion
    
    #region MyFileリクエスト
    /// <summary>
    /// Of these five, only EventMyFileRequest switches endpoints by season and only EventRanking
    /// adds a parameter. The rest send the common set alone.
    /// </summary>
    public static readonly IVFCgi EventMyFileRequest = new EventMyFileCgi();
    public static readonly IVFCgi EventRanking = new EventRankingCgi();
    public static readonly IVFCgi EventRankingBonus = new EventRankingBonusCgi();
    public static readonly IVFCgi BorderCheck = new BorderCheckCgi();
    public static readonly IVFCgi EventResultJudge = new EventResultJudgeCgi();
    #endregion
    
    #region ファイル消去
    /// <summary>
    /// FileDelete sends season_id and SessionManager.Story.EpisodeId. The event, promotion and
    /// judge delete variants below identify their target by event id, story id and judge id
    /// respectively.
    /// </summary>
    public static readonly IVFCgi FileDelete = new FileDeletegCgi();
    #endregion
    
    #region イベント用疑惑情報
    public static readonly IVFCgi EventDoubtPartInfo = new EventDoubtPartInfoCgi();
    public static readonly IVFCgi EventAppealTimeDeleteSelection = new EventAppealTimeDeleteSelectionCgi();
    public static readonly IVFCgi EventStorySelectionChara = new EventStorySelectionCharaCgi();
    #endregion

    #region 疑惑シーズン2
    /// <summary>
    /// SwitchSeason sends the season currently in SessionManager.Story, so callers set the target
    /// season there before the request reads Params.
    /// </summary>
    public static readonly IVFCgi DoubtTwoTutorialTop = new DoubtTwoTutorialTopCgi();
    public static readonly IVFCgi SwitchSeason = new SwitchSeasonCgi();
    public static readonly IVFCgi DoubtTwoMypage = new DoubtTwoMypageCgi();
    public static readonly IVFCgi DoubtTwoStoryMapDoubt = new DoubtTwoStoryMapDoubtCgi();
    #endregion

    #region プロモーション・ショップ・ファイル消去
    /// <summary>
    /// This region mixes list, shop and delete endpoints. All of them use WebRoot and the plain
    /// AccessCodeCommon.
    /// </summary>
    public static readonly IVFCgi PromotionDownloadList = new PromotionDownloadListCgi();
    public static readonly IVFCgi Shop = new ShopCgi();
    public static readonly IVFCgi ReDownloadList = new ReDownloadListCgi();
    public static readonly IVFCgi EventFileDelete = new EventFileDeleteCgi();
    public static readonly IVFCgi PromotionFileDelete = new PromotionFileDeleteCgi();
    public static readonly IVFCgi JudgeFileDelete = new JudgeFileDeleteCgi();
    #endregion

    #region 審査
    /// <summary>
    /// ItemUseCampaign and JudgeNews are page descriptors under WebViewRoot using the encrypted
    /// query string. The other entries in this region are WebRoot API calls.
    /// </summary>
    public static readonly IVFCgi ItemUseCampaign = new ItemUseCampaignCgi();
    public static readonly IVFCgi JudgeMypage = new JudgeMypageCgi();
    public static readonly IVFCgi JudgeNews = new JudgeNewsCgi();
    public static readonly IVFCgi JudgeVote = new JudgeVoteCgi();
    public static readonly IVFCgi JudgeVoteExecute = new JudgeVoteExecuteCgi();
    public static readonly IVFCgi JudgeForecast = new JudgeForecastCgi();
    public static readonly IVFCgi JudgeForecastExecute = new JudgeForecastExecuteCgi();
    public static readonly IVFCgi VoteRanking = new VoteRankingCgi();
    public static readonly IVFCgi VoteRankingBonus = new VoteRankingBonusCgi();
    public static readonly IVFCgi VoteRankingBorderCheck = new VoteRankingBorderCheckCgi();
    public static readonly IVFCgi JudgeStatus = new JudgeStatusCgi();
    public static readonly IVFCgi JudgeResultMypage = new JudgeResultMypageCgi();
    public static readonly IVFCgi JudgeResultEffect = new JudgeResultEffectCgi();
    public static readonly IVFCgi JudgeResultDisplayCheck = new JudgeResultDisplayCheckCgi();
    public static readonly IVFCgi JudgeCommentSendTab = new JudgeCommentSendTabCgi();
    public static readonly IVFCgi JudgeCommentSendPopUp = new JudgeCommentSendPopUpCgi();
    public static readonly IVFCgi JudgeCommentComplete = new JudgeCommentCompleteCgi();
    public static readonly IVFCgi JudgeCommentListTab = new JudgeCommentListTabCgi();
    public static readonly IVFCgi JudgeProfileSetting = new JudgeProfileSettingCgi();
    public static readonly IVFCgi JudgeProfileUpdate = new JudgeProfileUpdateCgi();
    public static readonly IVFCgi JudgeMatching = new JudgeMatchingCgi();
    public static readonly IVFCgi JudgeResultMap = new JudgeResultMapCgi();
    public static readonly IVFCgi GetGradeList = new GetGradeListCgi();
    public static readonly IVFCgi JudgeResultMapDetail = new JudgeResultMapDetailCgi();
    public static readonly IVFCgi JudgeForecastResult = new JudgeForecastResultCgi();
    public static readonly IVFCgi CharaGradeList = new CharaGradeListCgi();
    #endregion

    #region エラー送信
    /// <summary>
    /// Unlike every other descriptor here, this class is public and has no registry field. A caller
    /// creates an instance, sets ErrorMessage, and then hands it to whatever runs requests.
    /// </summary>
    public class ErrorSendCgi : AbstractVFCgi
    {
        /// <summary>
        /// ErrorMessage is read when Params is evaluated, not when it is assigned, so a caller may
        /// set it at any point before the request reads Params.
        /// </summary>
        public string ErrorMessage;
    
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "error_send_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();
                // A null or empty message is replaced by a fixed placeholder text, and
                // Debug.LogError is called. The placeholder is written back into the field, so
                // reading Params again on the same instance sends the placeholder without logging
                // a second time.
                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    ErrorMessage = "エラーメッセージがありません。";
                    UnityEngine.Debug.LogError("エラーメッセージがないのにErrorSendAPIが実行されました");
                }

                // The message goes in the request body under error_message, after the four common
                // keys.
                param.Add(CgiKey.error_message, ErrorMessage);

                return param;
            }
        }
    }
    #endregion
    
    #region 疑惑シーズン2チュートリアルトップ
    /// <summary>
    /// The tutorial top request carries nothing beyond the common body keys. Its season reaches the
    /// server only through the season_id in AccessCodeCommon.
    /// </summary>
    private class DoubtTwoTutorialTopCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "doubt2_tutorial_top_api.php" + WebCgi.AccessCodeCommon;
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion
    
    #region シーズン切り替え
    private class SwitchSeasonCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        /// <summary>
        /// The endpoint name is built before Params is read, so both the query string and the body
        /// carry the same SessionManager.Story.SeasonId. Changing the season between the two reads
        /// would make them disagree.
        /// </summary>
        public override string Name => "switch_season_api.php" + WebCgi.AccessCodeCommon;
        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The season is cast to its integer value. For example, a SeasonId whose
                // underlying value is 2 is sent as 2, the same number AccessCodeCommon appends to
                // the query string.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion    
    
    #region シーズン2通常マイページ
    /// <summary>
    /// This season-2 variant of the my-page request sends most of the MyPage popup timestamps. It
    /// leaves out doubt2_lead_popup_display_date and beginner_set_sale_popup_display_date, which
    /// MyPageCgi includes.
    /// </summary>
    private class DoubtTwoMypageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "doubt2_mypage_api.php" + WebCgi.AccessCodeCommon;
        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                param.Add(CgiKey.lead_popup_display_date, MyPagePrefs.ShowedLeadPopupDateAndTime);
                // Only the early-clear date and episode id come from DoubtTwoMyPagePrefs. Every
                // other timestamp in this request is read from the shared MyPagePrefs, so those
                // values are shared with the season-1 my page.
                param.Add(CgiKey.early_clear_popup_display_date, DoubtTwoMyPagePrefs.ShowedEarlyClearPopupDateAndTime);
                param.Add(CgiKey.early_clear_popup_episode_id, DoubtTwoMyPagePrefs.ShowedEarlyClearPopupEpisodeId);
                param.Add(CgiKey.campaign_announce_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                param.Add(CgiKey.announcement_popup_1_display_date, MyPagePrefs.ShowedAnnouncementPopup1DateAndTime);
                param.Add(CgiKey.announcement_popup_2_display_date, MyPagePrefs.ShowedAnnouncementPopup2DateAndTime);
                param.Add(CgiKey.announcement_popup_3_display_date, MyPagePrefs.ShowedAnnouncementPopup3DateAndTime);
                param.Add(CgiKey.entry_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                param.Add(CgiKey.event_entry_popup_display_date, MyPagePrefs.ShowedEventEntryPopupDateAndTime);
                param.Add(CgiKey.file_hunt_campaign_time_sale_popup_display_date, MyPagePrefs.ShowedFileHuntTimeSalePopupDateAndTime);
                param.Add(CgiKey.judge_entry_popup_display_date, MyPagePrefs.ShowedJudgeEntryPopupDateAndTime);
                // The flag inverts IsPromotionStoryRead. While a promotion story is being read, 0
                // is sent; otherwise 1 is sent.
                param.Add(CgiKey.popup_display_flag, SessionManager.Story.IsPromotionStoryRead ? 0 : 1);
                // The promotion story id is sent whatever the flag value, taken from
                // SessionManager.MyPage rather than SessionManager.Story.
                param.Add(CgiKey.story_id, SessionManager.MyPage.PromotionStoryId);
                return param;
            }
        }
    }
    #endregion
    
    #region  疑惑シーズン２ストーリーマップ
    private class DoubtTwoStoryMapDoubtCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "doubt2_doubt_map_api.php" + WebCgi.AccessCodeCommon;
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region 購入後DL
    /// <summary>
    /// This post-purchase download list is keyed by the story currently in SessionManager.Story, so
    /// the purchased story must be selected there before the list is requested.
    /// </summary>
    private class PromotionDownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "promotion_download_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // This value is written through the indexer rather than Add. The fresh common
                // dictionary holds only dlap_uid, platform_id, project_version and device_uid, so
                // story_id is not yet present at this point.
                param[CgiKey.story_id] = SessionManager.Story.StoryId;
                
                return param;
            }
        }
    }
    #endregion
    
    #region ショップAPI
    /// <summary>
    /// The shop request sends only the common keys. Any season filtering relies on the season_id
    /// carried in AccessCodeCommon.
    /// </summary>
    private class ShopCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "shop_api.php" + WebCgi.AccessCodeCommon;
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region 再ダウンロード
    /// <summary>
    /// The re-download episode list needs no identifier beyond the common keys.
    /// </summary>
    private class ReDownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "redownload_episode_list_api.php" + WebCgi.AccessCodeCommon;
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region ファイル消去
    private class EventFileDeleteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_delete_file_list_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The event is identified by SessionManager.Event.EventId. Other event requests,
                // such as the storymap detail and end-status popup, read ConfirmEventId instead.
                param.Add(CgiKey.event_id, SessionManager.Event.EventId);

                return param;
            }
        }
    }
    #endregion
    
    #region プロモーションファイル消去
    private class PromotionFileDeleteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "promotion_delete_file_list_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The promotion delete list is keyed by the current story id.
                param.Add(CgiKey.story_id, SessionManager.Story.StoryId);

                return param;
            }
        }
    }    
    #endregion

    #region 審査ファイル消去
    private class JudgeFileDeleteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_delete_file_list_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // A JudgeId of 0 falls back to ResultJudgeId. For example, JudgeId 0 with
                // ResultJudgeId 12 sends judge_id 12, while JudgeId 5 sends 5 whatever
                // ResultJudgeId holds. A JudgeId that is nonzero always wins.
                if (SessionManager.Judge.JudgeId == 0)
                {
                    param.Add(CgiKey.judge_id, SessionManager.Judge.ResultJudgeId);
                }
                else
                {
                    param.Add(CgiKey.judge_id, SessionManager.Judge.JudgeId);                    
                }
                return param;
            }
        }
    }
    #endregion

    #region 審査ショップ時間限定キャンペーン
    /// <summary>
    /// This is a page under WebViewRoot, not an API call. The user id, platform and project version
    /// travel only in the encrypted query string, and Params is inherited from AbstractVFCgi.
    /// </summary>
    private class ItemUseCampaignCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebViewRoot;
        public override string Name => "item_use_campaign_detail.php" + WebCgi.AccessCodeCommonEncrypt;
    }
    #endregion

    #region 審査マイページ
    private class JudgeMypageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "judge_mypage_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // Both display dates come from JudgeMypagePrefs and are sent as stored, so the
                // server receives the last values the client recorded there.
                param.Add(CgiKey.news_popup_display_date, JudgeMypagePrefs.NewsPopupDisplayDate);
                param.Add(CgiKey.logo_effect_display_date, JudgeMypagePrefs.LogoEffectDisplayDate);
                return param;
            }
        }
    }
    #endregion

    #region 審査おしらせ
    private class JudgeNewsCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebViewRoot;
        /// <summary>
        /// This is a judge news page reached through WebViewRoot with the encrypted access code. It
        /// has no body parameters of its own.
        /// </summary>
        public override string Name => "judge_news.php" + WebCgi.AccessCodeCommonEncrypt;
    }
    #endregion

    #region 審査振り分け画面
    private class JudgeVoteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "judge_vote_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The vote screen is requested per season. It reads the same
                // SessionManager.Story.SeasonId that the query string carries.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region 審査振り分け実行
    private class JudgeVoteExecuteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "judge_vote_execute_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                // The vote execution sends the selected plan, how it is paid for (use_type and
                // use_amount) and the fever flag. All are read from SessionManager.Judge at
                // request time and passed through without conversion.
                param.Add(CgiKey.m_judge_plan_id, SessionManager.Judge.PlanId);
                param.Add(CgiKey.use_type, SessionManager.Judge.UseType);
                param.Add(CgiKey.use_amount, SessionManager.Judge.UseAmount);
                // fever_flag is filled from IsHappyHour, so the state of that session field when
                // Params is read decides what the server receives.
                param.Add(CgiKey.fever_flag, SessionManager.Judge.IsHappyHour);
                return param;
            }
        }
    }
    #endregion

    #region 審査予想画面
    private class JudgeForecastCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "judge_forecast_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region 審査予想実行
    private class JudgeForecastExecuteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "judge_forecast_execute_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                // The forecast uses ForecastUseType, a field separate from the UseType that
                // JudgeVoteExecuteCgi sends. Setting one does not affect the other request.
                param.Add(CgiKey.use_type, SessionManager.Judge.ForecastUseType);
                // The choice list is passed as one value, in whatever form
                // SessionManager.Judge.ForecastChoiceList holds it.
                param.Add(CgiKey.forecast_choice_list, SessionManager.Judge.ForecastChoiceList);
                return param;
            }
        }
    }
    #endregion
    
    #region 投票ランキング表示期間イベントCGI
    private class VoteRankingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "judge_vote_ranking_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                // target_range_type is shared by several ranking requests, each filled from its
                // own session section. Here it is VoteRanking.BorderId; EventRanking, ZukanRanking
                // and JudgeMatching use their own border fields.
                param.Add(CgiKey.target_range_type, SessionManager.VoteRanking.BorderId);
                return param;
            }
        }
    }
    
    /// <summary>
    /// The vote-ranking bonus request carries only the common keys.
    /// </summary>
    private class VoteRankingBonusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "judge_vote_ranking_bonus_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params => CreateCommonParam();
    }
    
    #endregion

    #region 投票ランキングボーダー表示期間イベントCGI
    /// <summary>
    /// The border popup check sends only the common keys. It differs from VoteRankingCgi, which
    /// also sends a border id.
    /// </summary>
    private class VoteRankingBorderCheckCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "judge_vote_ranking_border_popup_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region 審査状態
    /// <summary>
    /// Several judge descriptors from here down send only CreateCommonParam. Their only
    /// request-specific input is the season_id added to the query string by AccessCodeCommon.
    /// </summary>
    private class JudgeStatusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_status_api.php" + WebCgi.AccessCodeCommon;
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region 審査結果マイページ
    /// <summary>
    /// The result my-page request needs no extra parameter.
    /// </summary>
    private class JudgeResultMypageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "judge_result_mypage_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region 審査結果確認
    private class JudgeResultEffectCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        /// <summary>
        /// The class name refers to an effect, but the endpoint file is the result announce API.
        /// Search for both names when tracing this request.
        /// </summary>
        public override string Name => "judge_result_announce_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region 審査結果既読のチェック
    private class JudgeResultDisplayCheckCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        /// <summary>
        /// The display check sends only the common keys. Any read-state it reports is kept on the
        /// server side of this call.
        /// </summary>
        public override string Name => "judge_result_display_check_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region 審査結果エサ送信タブAPI
    private class JudgeCommentSendTabCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        /// <summary>
        /// The send-tab request carries no comment data. The comment content is sent only by the
        /// popup and complete requests below.
        /// </summary>
        public override string Name => "judge_comment_send_tab_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region 審査結果エサ送信ポップアップAPI
    private class JudgeCommentSendPopUpCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        /// <summary>
        /// The confirm and complete requests send the same three keys from
        /// SessionManager.CommentSend.Comment. Each receives whatever that object holds at the
        /// moment its Params is read.
        /// </summary>
        public override string Name => "judge_comment_confirm_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                // The plan is sent as the lowercased string form of Plan. For example, a Plan
                // whose ToString gives Gold is sent as gold.
                param.Add(CgiKey.plan_name, SessionManager.CommentSend.Comment.Plan.ToString().ToLower());
                // The comment type is unwrapped through Value and sent as an integer, so a type
                // must be chosen before this getter runs.
                param.Add(CgiKey.comment_type, (int)SessionManager.CommentSend.Comment.Type.Value);
                // The body text is read from Body.Message, so both Body and its message must be
                // set when the confirmation request is built.
                param.Add(CgiKey.body, SessionManager.CommentSend.Comment.Body.Message);
                return param;
            }
        }
    }
    #endregion

    #region 審査結果エサ送信完了API
    private class JudgeCommentCompleteCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_comment_complete_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                // These key and value choices match JudgeCommentSendPopUpCgi line for line. A
                // change to one getter's keys should be made in the other as well, or the confirm
                // and complete steps will see different payloads.
                param.Add(CgiKey.plan_name, SessionManager.CommentSend.Comment.Plan.ToString().ToLower());
                param.Add(CgiKey.comment_type, (int)SessionManager.CommentSend.Comment.Type.Value);
                param.Add(CgiKey.body, SessionManager.CommentSend.Comment.Body.Message);
                return param;
            }
        }
    }
    #endregion

    #region 審査一覧取得API
    private class JudgeCommentListTabCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_comment_list_tab_api.php" + WebCgi.AccessCodeCommon;
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region プロフィール設定画面取得API
    private class JudgeProfileSettingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_profile_setting_api.php" + WebCgi.AccessCodeCommon;
        /// <summary>
        /// The profile screen fetch sends only the common keys. The values shown there come back
        /// from the server, and JudgeProfileUpdateCgi later sends them.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region プロフィール更新API
    private class JudgeProfileUpdateCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "judge_profile_update_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                // The job id is read through SessionManager.CommentSend.Job, so a job must be
                // selected before the update is sent. The birthday and job detail are passed as
                // stored.
                param.Add(CgiKey.job_id, SessionManager.CommentSend.Job.JobId);
                param.Add(CgiKey.birthday, SessionManager.CommentSend.BirthDate);
                param.Add(CgiKey.job_detail, SessionManager.CommentSend.JobDetail);
                return param;
            }
        }
    }
    #endregion

    #region マッチング表示用API
    private class JudgeMatchingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_love_ranking_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                // The matching ranking is filtered by both a border and a character. Both come
                // from SessionManager.Matching's display fields.
                param.Add(CgiKey.target_range_type, SessionManager.Matching.DisplayBorderId);
                param.Add(CgiKey.chara_id, SessionManager.Matching.DisplayCharaId);
                return param;
            }
        }
    }
    #endregion
    
    #region 審査結果確認マップAPI
    private class JudgeResultMapCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_result_map_api.php" + WebCgi.AccessCodeCommon;
        /// <summary>
        /// The result map request needs no extra parameter.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region ステージ下部のランクAPI
    private class GetGradeListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_get_grade_list_api.php" + WebCgi.AccessCodeCommon;
        /// <summary>
        /// This grade list request sends only the common keys. CharaGradeListCgi below asks for a
        /// single character's grades instead.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion
    
    #region 審査結果 審査情報API
    private class JudgeResultMapDetailCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_result_map_detail_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                // The judge to show is taken from Matching.DisplayJudgeId. JudgeForecastResultCgi
                // sends the same field under the same key, so both result views follow one
                // selection.
                param.Add(CgiKey.select_m_judge_id, SessionManager.Matching.DisplayJudgeId);
                return param;
            }
        }
    }
    #endregion
    
    #region 審査結果 予想情報API
    private class JudgeForecastResultCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_forecast_result_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                param.Add(CgiKey.select_m_judge_id, SessionManager.Matching.DisplayJudgeId);
                return param;
            }
        }
    }
    #endregion
    
    #region キャラ毎無料ランク取得
    private class CharaGradeListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_grade_list_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params
        {
            get
            {
                var param = CreateCommonParam();
                // This reads DisplayGradeCharaId, a field separate from the DisplayCharaId that
                // JudgeMatchingCgi sends. Setting one does not change what the other request
                // sends.
                param.Add(CgiKey.chara_id, SessionManager.Matching.DisplayGradeCharaId);
                return param;
            }
        }
    }
    #endregion

    #region 課金関連
    private class CoinShopListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        /// <summary>
        /// The coin shop list is requested per season.
        /// </summary>
        public override string Name => "coin_shop_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region 来店関連
    private class TicketShopListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        /// <summary>
        /// The ticket shop list sends the common keys plus the season.
        /// </summary>
        public override string Name => "ticket_shop_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region ガチャ関連
    private class MotedoShopListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "motedo_shop_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // Both shop lists in this region add season_id. The event variant differs only in
                // its endpoint file.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class EventMotedoShopListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_motedo_shop_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region 携帯移行
    private class TransferSettingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "user_transfer_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The field name TmpTrasferId is used as spelled. It must be set before the
                // transfer request reads Params.
                param.Add(CgiKey.transfer_id, SessionManager.UserStatus.TmpTrasferId);
                return param;
            }
        }
    }
    #endregion

    #region 購入
    private class PurchaseStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        /// <summary>
        /// The start of a purchase sends an empty body. The user, platform and project version
        /// reach the server only in the encrypted query string.
        /// </summary>
        public override string Name => "purchase_start_android_api.php" + WebCgi.AccessCodeCommonEncrypt;
        public override VFJsonDictionary Params => new VFJsonDictionary();
    }

    private class PurchaseEndCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "purchase_finish_android_api.php" + WebCgi.AccessCodeCommonEncrypt;

        public override VFJsonDictionary Params {
            get {
                // The purchase finish body holds season_id alone, without the common keys. This
                // differs from the usual WebRoot pattern.
                var param = new VFJsonDictionary();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region 個人ファイル受付
    private class EventEntryStatusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_entry_status_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // EntryExecuteFlag from SessionManager.Event is passed as stored. The season is
                // appended after it.
                param.Add(CgiKey.entry_execute_flag, SessionManager.Event.EntryExecuteFlag);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class JudgeEntryStatusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "judge_entry_status_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The judge entry status mirrors the event one but reads
                // SessionManager.Judge.EntryExecuteFlag.
                param.Add(CgiKey.entry_execute_flag, SessionManager.Judge.EntryExecuteFlag);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region ガチャ
    private class MotedoExchangeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "motedo_exchange_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The exchange rate comes from SessionManager.Shop, so the selected motedo rate
                // must be stored there before the exchange is sent.
                param.Add(CgiKey.motedo_rate_id, SessionManager.Shop.MotedoRateId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class EventMotedoExchangeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_motedo_exchange_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The event exchange sends no season_id in its body. Only the query string from
                // AccessCodeCommon carries the season.
                param.Add(CgiKey.event_motedo_rate_id, SessionManager.Shop.EventMotedoRateId);
                return param;
            }
        }
    }
    #endregion

    #region ステータスポップアップ
    private class StatusPopupDoubtPartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "status_doubt_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The doubt-part status popup is requested per season.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class StatusPopupLovePartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "status_love_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The love-part status popup also carries the season in its body.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region エピソード選択
    private class StoryEpisodeListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "episode_list_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The episode list is requested per season.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class StoryEpisodeDetailListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "episode_detail_list_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The episode comes from SessionManager.Shop.EpisodeId rather than
                // SessionManager.Story, so the shop selection drives this request.
                param.Add(CgiKey.episode_id, SessionManager.Shop.EpisodeId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region ショップ購入
    private class StoryEpilogueExchangeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "epilogue_exchange_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The epilogue exchange sends the selected epilogue rate id and the season.
                param.Add(CgiKey.epilogue_rate_id, SessionManager.Shop.EpilogueRateId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class StoryEpisodeExchangeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "episode_exchange_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The episode exchange sends the shop's episode rate id with the season.
                param.Add(CgiKey.episode_rate_id, SessionManager.Shop.EpisodeRateId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region コイン情報
    private class PossessionCoinCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "payment_item_status_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The coin balance request is keyed by season.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region ストリーム
    private class StoryStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name {
            get
            {
                // The season picks the endpoint. Event goes to the event start API, Judge to the
                // judge start API, and any other season falls through to the plain story start
                // API. Since a season holds one value, the order of these two checks does not
                // matter.
                if (SessionManager.Story.SeasonId == SeasonId.Event)
                {
                    return "event_story_start_api.php" + WebCgi.AccessCodeCommon;
                }

                if (SessionManager.Story.SeasonId == SeasonId.Judge)
                {
                    return "judge_story_start_api.php" + WebCgi.AccessCodeCommon;
                }

                return "story_start_api.php" + WebCgi.AccessCodeCommon;
            }
        }

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // season_id is added whichever endpoint Name chose, and it is the only extra key.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class StoryEndCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name {
            get
            {
                // Endpoints are tried in order. For example, Event with the all-route flag false
                // gives the event endpoint. Judge gives the judge endpoint even if the all-route
                // flag is true. Any other season with the all-route flag true, including Event,
                // gives the chara-file endpoint.
                if (SessionManager.Story.SeasonId == SeasonId.Event && !SessionManager.Story.IsEventAllRouteClearStoryRead)
                {
                    return "event_story_end_api.php" + WebCgi.AccessCodeCommon;
                }

                if (SessionManager.Story.SeasonId == SeasonId.Judge)
                {
                    return "judge_story_end_api.php" + WebCgi.AccessCodeCommon;
                }

                if (SessionManager.Story.IsEventAllRouteClearStoryRead)
                {
                    return "chara_file_story_end_api.php" + WebCgi.AccessCodeCommon;
                }

                // This branch is reached only when the season is neither Event nor Judge, the
                // all-route flag is false and a promotion story is being read.
                if (SessionManager.Story.IsPromotionStoryRead)
                {
                    return "promotion_story_end_api.php" + WebCgi.AccessCodeCommon;
                }

                // This branch is the fallback when no season or story flag matched.
                return "story_end_api.php" + WebCgi.AccessCodeCommon;
            }
        }

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The body tests the same flags as Name, but in a different order: the
                // all-route-clear case comes before the Judge case and skips the Judge season, as
                // Name does. Any change to the routing
                // above must be weighed against these branches, because each endpoint expects the
                // keys of its own branch.
                if (SessionManager.Story.SeasonId == SeasonId.Event && !SessionManager.Story.IsEventAllRouteClearStoryRead)
                {
                    // The event story end sends only event_story_id and event_choice_answer. It
                    // adds no body season_id, so the season comes only from the query string.
                    param.Add(CgiKey.event_story_id, SessionManager.Story.StoryId);
                    param.Add(CgiKey.event_choice_answer, SessionManager.Story.ChoiceNumber);
                }
                else if (SessionManager.Story.IsEventAllRouteClearStoryRead && SessionManager.Story.SeasonId != SeasonId.Judge)
                {
                    // This is the chara-file path. It sends the story id, story type, choice and
                    // season, but no episode or chapter id.
                    param.Add(CgiKey.story_id, SessionManager.Story.StoryId);
                    param.Add(CgiKey.story_type_id, SessionManager.Story.StoryTypeId);
                    param.Add(CgiKey.choice_answer, SessionManager.Story.ChoiceNumber);
                    param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                }
                else if (SessionManager.Story.SeasonId == SeasonId.Judge)
                {
                    // The judge path uses judge_story_id and judge_choice_answer instead of the
                    // plain story keys.
                    param.Add(CgiKey.judge_story_id, SessionManager.Story.StoryId);
                    param.Add(CgiKey.judge_choice_answer, SessionManager.Story.ChoiceNumber);
                }
                else
                {
                    // This branch is the full key set. IsPromotionStoryRead is not tested here, so
                    // both promotion_story_end_api.php and story_end_api.php receive these keys.
                    param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                    param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);
                    param.Add(CgiKey.episode_type_id, SessionManager.Story.EpisodeTypeId);
                    param.Add(CgiKey.chapter_id, SessionManager.Story.ChapterId);
                    param.Add(CgiKey.story_id, SessionManager.Story.StoryId);
                    param.Add(CgiKey.story_type_id, SessionManager.Story.StoryTypeId);
                    param.Add(CgiKey.choice_answer, SessionManager.Story.ChoiceNumber);
                }
                return param;
            }
        }
    }

    private class SelectStoryStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name {
            get
            {
                // The season is not consulted here. The all-route flag wins over the promotion
                // flag, the same order StoryEndCgi uses for those two flags.
                if (SessionManager.Story.IsEventAllRouteClearStoryRead)
                {
                    return "chara_file_select_story_start_api.php" + WebCgi.AccessCodeCommon;
                }

                if (SessionManager.Story.IsPromotionStoryRead)
                {
                    return "promotion_story_select_start_api.php" + WebCgi.AccessCodeCommon;
                }

                return "select_story_start_api.php" + WebCgi.AccessCodeCommon;
            }
        }

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The same two keys are sent to all three select-start endpoints.
                param.Add(CgiKey.story_id, SessionManager.Story.StoryId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region ショップ
    private class UseTicketCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name {
            get
            {
                // Name and Params both test for the Event season. Keeping the two tests identical
                // keeps the event endpoint paired with event_story_id and the plain endpoint
                // paired with story_id.
                if (SessionManager.Story.SeasonId == SeasonId.Event)
                {
                    return "event_ticket_use_api.php" + WebCgi.AccessCodeCommon;
                }

                return "ticket_use_api.php" + WebCgi.AccessCodeCommon;
            }
        }

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                if (SessionManager.Story.SeasonId == SeasonId.Event)
                {
                    // The story id is sent under the event-specific key for the event endpoint.
                    param.Add(CgiKey.event_story_id, SessionManager.Story.StoryId);
                }
                else
                {
                    param.Add(CgiKey.story_id, SessionManager.Story.StoryId);
                }
                return param;
            }
        }
    }
    #endregion

    #region 素材ダウンロード
    private class DownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name {
            get
            {
                // The checks run in order. Event always wins. Otherwise IsJudgeSceneDisplay is
                // checked before IsJudgeResultSceneDisplay, so when both judge flags are true the
                // judge common download is used, not the recover one.
                if (SessionManager.Story.SeasonId == SeasonId.Event)
                {
                    return "event_common_download_api.php" + WebCgi.AccessCodeCommon;
                }

                if (SessionManager.Judge.IsJudgeSceneDisplay)
                {
                    return "judge_common_download_api.php" + WebCgi.AccessCodeCommon;
                }

                if (SessionManager.Judge.IsJudgeResultSceneDisplay)
                {
                    return "judge_common_download_recover_api.php" + WebCgi.AccessCodeCommon;
                }

                return "common_download_api.php" + WebCgi.AccessCodeCommon;
            }
        }

        /// <summary>
        /// All four endpoints receive the same common-only body.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }

    private class EpisodeDownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "episode_download_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The episode download list reads SessionManager.Story.EpisodeId. Set it before
                // this request reads Params.
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
    }

    private class EventEpisodeDownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_episode_download_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // This reads the same SessionManager.Story.EpisodeId as the plain episode download
                // but sends it under event_episode_id.
                param.Add(CgiKey.event_episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
    }

    private class OtokoFileDownloadListCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "chara_file_download_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The file id comes from SessionManager.OtokoFile. OtokoZukanNewMarkCgi sends the
                // same key filled from SessionManager.OtokoZukan instead.
                param.Add(CgiKey.chara_file_id, SessionManager.OtokoFile.OtokoFileId);
                return param;
            }
        }
    }
    #endregion

    #region 登場男子アルバム
    private class GetAlbumStillCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "album_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The album is keyed by StoryMap.AlbumEpisodeId, sent as m_episode_id.
                param.Add(CgiKey.m_episode_id, SessionManager.StoryMap.AlbumEpisodeId);
                return param;
            }
        }
    }
    #endregion

    #region 受信BOX
    private class GetReceiveBoxCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "stock_receive_api.php" + WebCgi.AccessCodeCommon;
        /// <summary>
        /// With no u_stock_id, this request to the shared stock endpoint sends only the common
        /// keys.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }

    private class ReceiveBoxWholeReceivexCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "stock_receive_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The whole StockIdList is passed as a single value under u_stock_id. Its
                // serialized form is decided by VFJsonDictionary.
                param.Add(CgiKey.u_stock_id, SessionManager.Stock.StockIdList);
                return param;
            }
        }
    }
    #endregion

    #region 再開データ取得
    private class GetSaveSlotCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "save_slot_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // Save slots are requested per season.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region 初期登録名受付
    private class NameSettingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "entry_name_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // Both names come from the temporary fields in SessionManager.UserStatus, so they
                // must be stored there before the request reads Params.
                param.Add(CgiKey.last_name, SessionManager.UserStatus.TmpUserLastName);
                param.Add(CgiKey.first_name, SessionManager.UserStatus.TmpUserFirstName);
                return param;
            }
        }
    }
    #endregion

    #region StoryMap
    private class StoryMapDoubtCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "doubt_map_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The doubt map is requested per season.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class StoryMapDoubtEndSetPurchaseCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "epilogue_set_exchange_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The epilogue-set purchase sends the rate id chosen on the story map and the
                // season.
                param.Add(CgiKey.epilogue_set_rate_id, SessionManager.StoryMap.PurchaseEpilogueSetRateId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class StoryMapLoveCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "love_map_api.php" + WebCgi.AccessCodeCommon;
        /// <summary>
        /// The love map sends only the common keys, with no body season_id.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }

    private class StoryMapEventCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_storymap_top_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The event storymap top is keyed only by season.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class StoryMapEventDetailCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_storymap_detail_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The detail view uses SessionManager.Event.ConfirmEventId.
                // EvenetEndStatusPopupApi sends the same id, but under m_event_id.
                param.Add(CgiKey.event_id, SessionManager.Event.ConfirmEventId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    #endregion

    #region マイページ
    private class MyPageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "mypage_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // Each popup date is the last time the client recorded showing that popup. The
                // values are read from MyPagePrefs on every build, so updates to those prefs show
                // up in the next request.
                param.Add(CgiKey.lead_popup_display_date, MyPagePrefs.ShowedLeadPopupDateAndTime);
                param.Add(CgiKey.early_clear_popup_display_date, MyPagePrefs.ShowedEarlyClearPopupDateAndTime);
                param.Add(CgiKey.early_clear_popup_episode_id, MyPagePrefs.ShowedEarlyClearPopupEpisodeId);
                param.Add(CgiKey.campaign_announce_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                param.Add(CgiKey.announcement_popup_1_display_date, MyPagePrefs.ShowedAnnouncementPopup1DateAndTime);
                param.Add(CgiKey.announcement_popup_2_display_date, MyPagePrefs.ShowedAnnouncementPopup2DateAndTime);
                param.Add(CgiKey.announcement_popup_3_display_date, MyPagePrefs.ShowedAnnouncementPopup3DateAndTime);
                param.Add(CgiKey.entry_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                param.Add(CgiKey.event_entry_popup_display_date, MyPagePrefs.ShowedEventEntryPopupDateAndTime);
                param.Add(CgiKey.doubt2_lead_popup_display_date, MyPagePrefs.ShowedDoubtTwoLeadPopupDateAndTime);
                param.Add(CgiKey.file_hunt_campaign_time_sale_popup_display_date, MyPagePrefs.ShowedFileHuntTimeSalePopupDateAndTime);
                param.Add(CgiKey.beginner_set_sale_popup_display_date, MyPagePrefs.ShowedBeginnerSetSalePopupDateAndTime);
                param.Add(CgiKey.judge_entry_popup_display_date, MyPagePrefs.ShowedJudgeEntryPopupDateAndTime);
                // For example, IsPromotionStoryRead true sends 0, and false sends 1.
                param.Add(CgiKey.popup_display_flag, SessionManager.Story.IsPromotionStoryRead ? 0 : 1);
                param.Add(CgiKey.story_id, SessionManager.MyPage.PromotionStoryId);
                return param;
            }
        }
    }

    private class StatusUpdateCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        /// <summary>
        /// This uses the same endpoint as MyPageCgi with the same dates. It differs in a fixed
        /// popup_display_flag of 0 and no story_id.
        /// </summary>
        public override string Name => "mypage_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                param.Add(CgiKey.lead_popup_display_date, MyPagePrefs.ShowedLeadPopupDateAndTime);
                param.Add(CgiKey.early_clear_popup_display_date, MyPagePrefs.ShowedEarlyClearPopupDateAndTime);
                param.Add(CgiKey.early_clear_popup_episode_id, MyPagePrefs.ShowedEarlyClearPopupEpisodeId);
                param.Add(CgiKey.campaign_announce_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                param.Add(CgiKey.announcement_popup_1_display_date, MyPagePrefs.ShowedAnnouncementPopup1DateAndTime);
                param.Add(CgiKey.announcement_popup_2_display_date, MyPagePrefs.ShowedAnnouncementPopup2DateAndTime);
                param.Add(CgiKey.announcement_popup_3_display_date, MyPagePrefs.ShowedAnnouncementPopup3DateAndTime);
                param.Add(CgiKey.entry_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                param.Add(CgiKey.event_entry_popup_display_date, MyPagePrefs.ShowedEventEntryPopupDateAndTime);
                param.Add(CgiKey.doubt2_lead_popup_display_date, MyPagePrefs.ShowedDoubtTwoLeadPopupDateAndTime);
                param.Add(CgiKey.file_hunt_campaign_time_sale_popup_display_date, MyPagePrefs.ShowedFileHuntTimeSalePopupDateAndTime);
                param.Add(CgiKey.beginner_set_sale_popup_display_date, MyPagePrefs.ShowedBeginnerSetSalePopupDateAndTime);
                param.Add(CgiKey.judge_entry_popup_display_date, MyPagePrefs.ShowedJudgeEntryPopupDateAndTime);
                // This request always sends 0 here, whatever IsPromotionStoryRead holds.
                param.Add(CgiKey.popup_display_flag, 0);
                return param;
            }
        }
    }
    #endregion

    #region common
    private class UserIdCreate : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "top_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The device token must already be in SessionManager.UserStatus when this top
                // request is built.
                param.Add(CgiKey.device_token_id, SessionManager.UserStatus.DeviceToken);
                param.Add(CgiKey.operating_system, VFDeviceInfo.OSVersion);
                param.Add(CgiKey.device_model, VFDeviceInfo.DeviceName);
                // This reads VFDeviceInfo.Vid fresh, while the common device_uid key uses the
                // DEVICE_UID value captured at type initialization. Both come from the same
                // source.
                param.Add(CgiKey.device_identifier_key, VFDeviceInfo.Vid);
                param.Add(CgiKey.identifier_for_vendor, VFDeviceInfo.Idfv);
                // The registration step is sent as its integer value.
                param.Add(CgiKey.reg_step, (int)SessionManager.UserStatus.RegStep);
                param.Add(CgiKey.device_time, VFDeviceInfo.DeviceTime);
                param.Add(CgiKey.language, VFDeviceInfo.Language);
                return param;
            }
        }
    }

    private class BannerCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory {
            get {
                // Only the Test environment selects the test directory. Every other environment
                // value uses the other directory.
                if (VFSettingManager.Config.Environment == VFEnvironment.Test)
                {
                    return new VFServerDirectory("http://adv.example/lead_test/ggl");
                }

                return new VFServerDirectory("http://adv.example/lead/ggl");
            }
        }

        /// <summary>
        /// No access code is appended, so the user id reaches this endpoint only through the uid
        /// parameter.
        /// </summary>
        public override string Name => "get_ps_lead_link.php";

        public override VFJsonDictionary Params {
            get {
                // The body starts empty rather than from CreateCommonParam. Only link_id, uid and
                // mode are sent.
                var param = new VFJsonDictionary();
                param[CgiKey.link_id] = SessionManager.Banner.RequestBannerId;
                param[CgiKey.uid] = UserPrefs.DlapUid;
                // mode is a fixed literal sent on every banner request.
                param[CgiKey.mode] = "jsonu";
                return param;
            }
        }

        /// <summary>
        /// This descriptor and the next property are the only overrides of EncryptType and IsPost
        /// in this file. Every other descriptor keeps whatever AbstractVFCgi defines.
        /// </summary>
        public override IVFEncryptType EncryptType => VFEncryptType.None;

        public override bool IsPost => false;
    }
    #endregion

    #region 疑惑の時間
    private class AppealStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "appeal_time_start_api.php" + WebCgi.AccessCodeCommon;

        /// <summary>
        /// Starting a question session sends only the common keys. Which question is served is
        /// decided server-side.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region イベント用疑惑の時間
    private class EventAppealStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "event_appeal_time_start_api.php" + WebCgi.AccessCodeCommon;

        /// <summary>
        /// The event start sends the same common-only body as the normal start.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region 疑惑シーズン２用疑惑の時間
    private class DoubtTwoAppealStartCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "doubt2_appeal_time_start_api.php" + WebCgi.AccessCodeCommon;

        /// <summary>
        /// The season-2 start also sends only the common keys.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region 疑惑の時間
    private class AppealEndCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "appeal_time_end_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // Ending a question session sends the question id and the chosen choice id from
                // SessionManager.AppealTime. Both must reflect the player's answer before this
                // request is built.
                param.Add(CgiKey.question_id, SessionManager.AppealTime.QuestionId);
                param.Add(CgiKey.choices_id, SessionManager.AppealTime.ChosenChoiceId);

                return param;
            }
        }
    }
    #endregion

    #region イベント用疑惑の時間
    private class EventAppealEndCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "event_appeal_time_end_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The event variant uses event-prefixed keys from SessionManager.EventAppealTime
                // and adds the list of used item ids.
                param.Add(CgiKey.event_question_id, SessionManager.EventAppealTime.EventQuestionId);
                param.Add(CgiKey.event_choices_id, SessionManager.EventAppealTime.EventChosenChoiceId);
                param.Add(CgiKey.event_used_item_id_list, SessionManager.EventAppealTime.EventUsedItemIdList);

                return param;
            }
        }
    }
    #endregion
    
    #region 疑惑シーズン２用疑惑の時間
    private class DoubtTwoAppealEndCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "doubt2_appeal_time_end_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The season-2 end uses the same keys as AppealEndCgi but reads
                // SessionManager.DoubtTwoAppealTime. The two sessions' answers stay separate.
                param.Add(CgiKey.question_id, SessionManager.DoubtTwoAppealTime.QuestionId);
                param.Add(CgiKey.choices_id, SessionManager.DoubtTwoAppealTime.ChosenChoiceId);

                return param;
            }
        }
    }
    #endregion
    #region スタミナ
    private class StaminaRecoverCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "stamina_recover_api.php" + WebCgi.AccessCodeCommon;
        /// <summary>
        /// Recovering stamina sends only the common keys.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    #endregion

    #region インセンティブ
    private class IncentiveCampaignCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "incentive_campaign_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The campaign list is filtered by SessionManager.Shop.CampaignType and the
                // season.
                param.Add(CgiKey.campaign_type, SessionManager.Shop.CampaignType);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
    }
    #endregion

    #region インセンティブ
    private class IncentiveCampaignActivationCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "incentive_campaign_activation_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The activation sends the chosen campaign id, the device Vid as secure_udid and
                // the season.
                param.Add(CgiKey.m_incentive_campaign_id, SessionManager.Shop.CampaignId);
                param.Add(CgiKey.secure_udid, VFDeviceInfo.Vid);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
    }
    #endregion

    #region インセンティブ
    private class IncentiveConversionCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "incentive_conversion_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                // The conversion sends the season, content id, conversion point id and
                // VFDeviceInfo.Vid as device_identifier_key, all read at request time.
                param.Add(CgiKey.contents_id, SessionManager.Shop.ContentsId);
                param.Add(CgiKey.conversion_point_id, SessionManager.Shop.ConversionPointId);
                param.Add(CgiKey.device_identifier_key, VFDeviceInfo.Vid);

                return param;
            }
        }
    }
    #endregion

    #region 実績
    private class AchievementCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "achievement_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The achievement request is keyed by the current story episode.
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);

                return param;
            }
        }
    }
    #endregion

    #region 総合エピローグ
    private class EpilogueSelectCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "epilogue_selection_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The epilogue selection reads the same SessionManager.Story.EpisodeId as the
                // achievement request.
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);

                return param;
            }
        }
    }
    #endregion

    #region 疑惑エンド
    private class EndInfoCgi : AbstractVFCgi
    {

        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "doubt_end_info_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params
        {
            get
            {
                VFJsonDictionary param = CreateCommonParam();

                // The doubt end info adds season_id after the episode. LovePartEndInfoCgi sends
                // the episode alone.
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
    }
    #endregion

    #region 愛情エンド
    private class LovePartEndInfoCgi : AbstractVFCgi
    {

        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "love_end_info_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The love end info sends only episode_id.
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);

                return param;
            }
        }
    }
    #endregion

    #region HTML
    private class HelpAndFaqHtml : AbstractVFCgi
    {
        /// <summary>
        /// The HTML pages in this region use varying directories: WebView, News, Event, Common,
        /// CharaProfile and Doubt2CharaProfile. Each relies on AccessCodeCommonEncrypt for
        /// identification.
        /// </summary>
        protected override IVFDirectory Directory => ApServer.WebView;
        public override string Name => "help_faq_ggl.html" + WebCgi.AccessCodeCommonEncrypt;
    }

    private class HowToPlayHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebView;
        public override string Name => "help_howtoplay_ggl.html" + WebCgi.AccessCodeCommonEncrypt;
    }
    
    private class StoryHowToPlayHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebView;
        public override string Name => "storyhelp_howtoplay_ggl.html" + WebCgi.AccessCodeCommonEncrypt;
    }

    private class ShopBargainAttentionHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebView;
        public override string Name => "shop_notice_ggl.html" + WebCgi.AccessCodeCommonEncrypt;
    }

    private class NewsHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.News;
        /// <summary>
        /// The news page is index.php under ApServer.News, with only the encrypted query string.
        /// </summary>
        public override string Name => "index.php" + WebCgi.AccessCodeCommonEncrypt;

    }

    private class EventInfoHtml : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.Event;
        /// <summary>
        /// The event info page is served from ApServer.Event.
        /// </summary>
        public override string Name => "info.php" + WebCgi.AccessCodeCommonEncrypt;

    }
    #endregion

    #region 問い合わせ
    private class InquireCgi : AbstractVFCgi
    {
        /// <summary>
        /// The inquiry page sits under InquireServer.Root rather than any ApServer directory. Its
        /// Name carries no access code.
        /// </summary>
        protected override IVFDirectory Directory => InquireServer.Root;

        public override string Name => "view_inquire.cgi";

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = new VFJsonDictionary();

                // Worked through: adaParams holds dlap_uid and platform_id. Its Json text is
                // passed to VFEncryptType.Cryption.Encrypt, and the result becomes the only
                // outgoing key, ada.
                VFJsonDictionary adaParams = new VFJsonDictionary();
                adaParams[CgiKey.dlap_uid] = UserPrefs.DlapUid;
                adaParams[CgiKey.platform_id] = WebCgi.PLATFORM_ID;
                param[CgiKey.ada] = VFEncryptType.Cryption.Encrypt(adaParams.Json);

                return param;
            }
        }
    }
    #endregion

    #region フリックバナーから表示する画面
    private class FlickBannerToWebCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.Common;
        /// <summary>
        /// The flick-banner target page uses ApServer.Common and the encrypted access code.
        /// </summary>
        public override string Name => "common_index.php" + WebCgi.AccessCodeCommonEncrypt;

    }
    #endregion

    #region ストーリーキャラプロフィール
    private class StoryCharacterProfileCgi : AbstractVFCgi
    {
        /// <summary>
        /// The character profile page is served from ApServer.CharaProfile.
        /// </summary>
        protected override IVFDirectory Directory => ApServer.CharaProfile;
        public override string Name => "chara_profile.php" + WebCgi.AccessCodeCommonEncrypt;
    }
    
    private class DoubtTwoStoryCharacterProfileCgi : AbstractVFCgi
    {
        /// <summary>
        /// The season-2 profile uses its own directory and file. Neither profile descriptor sends
        /// body parameters.
        /// </summary>
        protected override IVFDirectory Directory => ApServer.Doubt2CharaProfile;
        public override string Name => "doubt2_chara_profile.php" + WebCgi.AccessCodeCommonEncrypt;
    }
    #endregion

    #region イベント実績
    private class EventAchievementCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "event_achievement_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The same SessionManager.Story.EpisodeId is sent under both episode_id and
                // event_episode_id. For example, an EpisodeId of 40 sends 40 under each key.
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);
                param.Add(CgiKey.event_episode_id, SessionManager.Story.EpisodeId);

                return param;
            }
        }
    }
    #endregion   
    #region MyFileGain
    private class OtokoFileGainCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "otokofile_gain_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();
                // This follows EventAchievementCgi's pattern, with one episode value under both
                // keys.
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);
                param.Add(CgiKey.event_episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
    }
    #endregion
    #region CharaFileGain
    private class CharaFileGainCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "chara_file_gain_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();
                // Unlike OtokoFileGainCgi, this request sends the episode only under episode_id.
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);
                return param;
            }
        }
    }
    #endregion

    #region マイページ
    private class EventMypageCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "event_mypage_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The first four dates come from MyPagePrefs and are shared with the regular my
                // page. The three item-appeal dates come from EventMyPagePrefs.
                param.Add(CgiKey.lead_popup_display_date, MyPagePrefs.ShowedLeadPopupDateAndTime);
                param.Add(CgiKey.early_clear_popup_display_date, MyPagePrefs.ShowedEarlyClearPopupDateAndTime);
                param.Add(CgiKey.early_clear_popup_episode_id, MyPagePrefs.ShowedEarlyClearPopupEpisodeId);
                param.Add(CgiKey.campaign_announce_popup_display_date, MyPagePrefs.ShowedEntryPopupDateAndTime);
                param.Add(CgiKey.item_appeal_popup_1_display_date, EventMyPagePrefs.ShowedItemAppealPopup1DateAndTime);
                param.Add(CgiKey.item_appeal_popup_2_display_date, EventMyPagePrefs.ShowedItemAppealPopup2DateAndTime);
                param.Add(CgiKey.item_appeal_popup_3_display_date, EventMyPagePrefs.ShowedItemAppealPopup3DateAndTime);

                return param;
            }
        }
    }
    #endregion

    #region イベントエンド情報ポップアップ用api 
    private class EvenetEndStatusPopupApi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "event_user_episode_end_status_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The end-status popup uses ConfirmEventId under m_event_id, together with
                // season_id.
                param.Add(CgiKey.m_event_id, SessionManager.Event.ConfirmEventId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);

                return param;
            }
        }
    }
    #endregion 

    #region 男子図鑑
    private class OtokoZukanCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "chara_file_collection_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The collection list is requested per season.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    private class OtokoZukanNewMarkCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "chara_file_notice_ctrl_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The new-mark flag is cleared for the file id held in SessionManager.OtokoZukan,
                // within the current season.
                param.Add(CgiKey.chara_file_id, SessionManager.OtokoZukan.OtokoFileId);
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }

    private class ZukanLevelNewMarkCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "chara_file_collection_level_notice_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The level notice is keyed by season only.
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                return param;
            }
        }
    }
    
    private class ZukanRankingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "zukan_ranking_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                param.Add(CgiKey.season_id, (int)SessionManager.Story.SeasonId);
                // The ranking is filtered by season and by
                // SessionManager.OtokoZukan.RankingBorderId.
                param.Add(CgiKey.target_range_type, SessionManager.OtokoZukan.RankingBorderId);
                return param;
            }
        }
    }
    #endregion

    #region イベントエンド分岐
    private class EventEndSelectCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "event_end_select_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();

                // The end branch choice is sent as the current story id.
                param.Add(CgiKey.story_id, SessionManager.Story.StoryId);

                return param;
            }
        }
    }
    #endregion

    #region Policy同意リクエスト
    private class EventRoundRequestCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;

        public override string Name => "event_round_request_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                // The round request returns the common dictionary unchanged.
                var param = CreateCommonParam();
                return param;
            }
        }
    }
    
    private class PolicyCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "policy_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                // The policy request also sends only the common keys.
                var param = CreateCommonParam();
                return param;
            }
        }
    }    
    #endregion
    
    #region MyFileリクエスト
    private class EventMyFileCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name {
            get
            {
                // Judge season switches to the judge ranking my-file API. Every other season uses
                // the event ranking API.
                if (SessionManager.Story.SeasonId == SeasonId.Judge)
                {
                    return "judge_ranking_myfile_api.php" + WebCgi.AccessCodeCommon;
                }

                return "event_ranking_myfile_api.php" + WebCgi.AccessCodeCommon;
            }
        }

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // exchange_target_id is added only when isUpdateRequest is set.
                // CurrentMyFileThumbNailDto is read only in that case, so a plain fetch does not
                // need it.
                if (SessionManager.MyFile.isUpdateRequest) {
                    param.Add(CgiKey.exchange_target_id, SessionManager.MyFile.CurrentMyFileThumbNailDto.OtokoFileId);
                }
                return param;
            }
        }
    }
    
    private class EventRankingCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_ranking_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                var param = CreateCommonParam();
                // The event ranking border is read from SessionManager.EventRanking.BorderId.
                param.Add(CgiKey.target_range_type, SessionManager.EventRanking.BorderId);
                return param;
            }
        }
    }    
    
    private class EventRankingBonusCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_ranking_bonus_api.php" + WebCgi.AccessCodeCommon;
        /// <summary>
        /// The bonus request sends only the common keys.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }
    
    private class BorderCheckCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_ranking_border_popup_api.php" + WebCgi.AccessCodeCommon;
        /// <summary>
        /// The border popup check sends only the common keys.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }        
    
    private class EventResultJudgeCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_result_judge_api.php" + WebCgi.AccessCodeCommon;
        /// <summary>
        /// The result judgement request sends only the common keys.
        /// </summary>
        public override VFJsonDictionary Params => CreateCommonParam();
    }    
    #endregion

        
    #region ファイル消去
    private class FileDeletegCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "delete_file_list_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();
                // Deletion is scoped by season and the current story episode.
                param.Add(CgiKey.season_id,(int)SessionManager.Story.SeasonId);
                param.Add(CgiKey.episode_id, SessionManager.Story.EpisodeId);

                return param;
            }
        }
    }
    #endregion
    
    #region イベント用疑惑情報
    private class EventDoubtPartInfoCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        /// <summary>
        /// The event doubt info request sends only the common keys.
        /// </summary>
        public override string Name => "event_doubt_part_info_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();
                return param;
            }
        }
    }
    
    private class EventAppealTimeDeleteSelectionCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_appeal_time_get_delete_selection_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();
                // The delete-selection query uses its own session field,
                // EventQuestionIdForDeleteQuestion, separate from the EventQuestionId that
                // EventAppealEndCgi sends.
                param.Add(CgiKey.event_question_id, SessionManager.EventAppealTime.EventQuestionIdForDeleteQuestion);
                return param;
            }
        }
    }  
    
    private class EventStorySelectionCharaCgi : AbstractVFCgi
    {
        protected override IVFDirectory Directory => ApServer.WebRoot;
        public override string Name => "event_story_selection_chara_api.php" + WebCgi.AccessCodeCommon;

        public override VFJsonDictionary Params {
            get {
                VFJsonDictionary param = CreateCommonParam();
                // The selectable characters are requested for the current story id, sent under
                // event_story_id.
                param.Add(CgiKey.event_story_id, SessionManager.Story.StoryId);
                return param;
            }
        }
    }
    #endregion

    #region 共通パラメータ
    /// <summary>
    /// Recomputed on each read. For example, a DlapUid of u1 in a season whose integer value is 3
    /// gives ?dlap_uid=u1&amp;pf=9&amp;season_id=3. A Name that appends this therefore picks up the
    /// season current at the moment Name is read.
    /// </summary>
    public static string AccessCodeCommon => "?dlap_uid=" + UserPrefs.DlapUid + "&pf=" + WebCgi.PLATFORM_ID + "&season_id=" + (int)SessionManager.Story.SeasonId;


    /// <summary>
    /// Each of the three values is encrypted separately before concatenation. The season is not
    /// included, and pj carries PROJECT_VERSION, which the plain access code omits.
    /// </summary>
    public static string AccessCodeCommonEncrypt => "?dlap_uid=" + VFEncryptType.Cryption.Encrypt(UserPrefs.DlapUid) +
                           "&pf=" + VFEncryptType.Cryption.Encrypt(PLATFORM_ID) +
                           "&pj=" + VFEncryptType.Cryption.Encrypt(PROJECT_VERSION);

    /// <summary>
    /// Returns a new dictionary on every call holding dlap_uid, platform_id, project_version and
    /// device_uid. Callers add their own keys to it without affecting later requests. DlapUid is
    /// read from UserPrefs each time, while the other three come from the static fields.
    /// </summary>
    private static VFJsonDictionary CreateCommonParam()
    {
        var param = new VFJsonDictionary();
        param.Add(CgiKey.dlap_uid, UserPrefs.DlapUid);
        param.Add(CgiKey.platform_id, PLATFORM_ID);
        param.Add(CgiKey.project_version, PROJECT_VERSION);
        param.Add(CgiKey.device_uid, DEVICE_UID);
        return param;
    }

    /// <summary>
    /// Members are passed to VFJsonDictionary as parameter keys. Several, such as dlap_uid and
    /// season_id, share their spelling with the keys written out literally in AccessCodeCommon, so
    /// treat member names here as the names the endpoints receive.
    /// </summary>
    private enum CgiKey
    {
        ada,
        dlap_uid, device_uid, device_token_id, platform_id, project_version, operating_system, device_model, device_identifier_key, identifier_for_vendor,
        season_id,
        episode_id, episode_type_id, chapter_id, story_id, story_type_id, choice_answer,
        product_number, ticket_rate_id, u_stock_id, mode, uid, link_id, last_name, first_name,
        motedo_rate_id, question_id, choices_id,
        m_incentive_campaign_id, secure_udid, contents_id, conversion_point_id,
        reg_step, device_time, language, episode_rate_id, epilogue_rate_id, epilogue_set_rate_id,
        m_episode_id, transfer_id,
        lead_popup_display_date, early_clear_popup_display_date, early_clear_popup_episode_id,
        announcement_popup_1_display_date, announcement_popup_2_display_date, announcement_popup_3_display_date, campaign_type,
        campaign_announce_popup_display_date,
        event_motedo_rate_id,
        test_event_popup,
        chara_file_id, event_episode_id, event_question_id,
        event_choices_id, event_used_item_id_list,
        event_story_id, event_choice_answer,
        entry_execute_flag,
        m_event_id,
        event_id,
        entry_popup_display_date,
        event_entry_popup_display_date,
        exchange_target_id,
        target_range_type,
        tab_type,
        error_message,
        doubt2_lead_popup_display_date,
        item_appeal_popup_1_display_date,
        item_appeal_popup_2_display_date,
        item_appeal_popup_3_display_date,
        file_hunt_campaign_time_sale_popup_display_date,
        beginner_set_sale_popup_display_date,
        judge_entry_popup_display_date,
        popup_display_flag,
        judge_id,
        m_judge_plan_id,
        use_type,
        use_amount,
        fever_flag,
        news_popup_display_date,
        logo_effect_display_date,
        forecast_choice_list,
        udge_send_comment_api,
        plan_name,
        comment_type,
        body,
        chara_id,
        select_m_judge_id,
        job_id,
        birthday,
        job_detail,
        judge_story_id,
        judge_choice_answer
    }
    #endregion
}
