/*
 * Keeps one permanent instance that holds one session object for each screen or game mode, and
 * exposes each through a static property. Every static getter reads through Instance, so callers
 * always reach the current instance's sessions. ResetSession swaps in a new instance, so each
 * field initializer runs again and every session starts fresh. It then sets the one default that
 * differs from a fresh StorySession.
 */
using UnityEngine;
using LANNEZO.Core;

public class SessionManager : AbstractVFPermanent {

    /// <summary>
    /// Outside code can't construct this class. The instance comes only from the base class through
    /// GetInstance and ReCreatePermanent.
    /// </summary>
    private SessionManager() {
        // private
    }

    public static UserStatusSession UserStatus {
        get { return Instance._UserStatus; }
    }
    /// <summary>
    /// Field initializers run on each construction, so a reset gives new session objects rather
    /// than cleared old ones.
    /// </summary>
    private UserStatusSession _UserStatus = new UserStatusSession();

    public static DownloadSession Download {
        get { return Instance._Download; }
    }
    private DownloadSession _Download = new DownloadSession();

    public static MyPageSession MyPage {
        get { return Instance._MyPage; }
    }
    private MyPageSession _MyPage = new MyPageSession();

    public static EvidenceBarSession EvidenceBar {
        get { return Instance._EvidenceBar; }
    }
    private EvidenceBarSession _EvidenceBar = new EvidenceBarSession();

    public static EvidenceBoxSession EvidenceBox {
        get { return Instance._EvidenceBox; }
    }
    private EvidenceBoxSession _EvidenceBox = new EvidenceBoxSession();

    public static StoryMapSession StoryMap {
        get { return Instance._StoryMap; }
    }
    private StoryMapSession _StoryMap = new StoryMapSession();

    public static StorySnsSession StorySns {
        get { return Instance._StorySns; }
    }
    private StorySnsSession _StorySns = new StorySnsSession();

    public static StoryChatTalkListSession StoryChatTalk {
        get { return Instance._StoryChatTalk; }
    }
    private StoryChatTalkListSession _StoryChatTalk = new StoryChatTalkListSession();

    public static StoryChatTalkDetailSession StoryChatPost {
        get { return Instance._StoryChatPost; }
    }
    private StoryChatTalkDetailSession _StoryChatPost = new StoryChatTalkDetailSession();

    public static StorySeekSession StorySeek {
        get { return Instance._StorySeekSession; }
    }
    private StorySeekSession _StorySeekSession = new StorySeekSession();

    /// <summary>
    /// StoryManager reads this for nearly every transition and download decision, and
    /// ErrorSendHelper reports its ids.
    /// </summary>
    public static StorySession Story {
        get { return Instance._Story; }
    }
    private StorySession _Story = new StorySession();

    /// <summary>
    /// ErrorSendHelper reports this when ChoiceAInfo is set. The same holds for EventAppealTime and
    /// DoubtTwoAppealTime.
    /// </summary>
    public static AppealTimeSession AppealTime {
        get { return Instance._AppealTime; }
    }
    private AppealTimeSession _AppealTime = new AppealTimeSession();

    public static ShopSession Shop {
        get { return Instance._Shop; }
    }
    private ShopSession _Shop = new ShopSession();

    public static StockSession Stock {
        get { return Instance._Stock; }
    }
    private StockSession _Stock = new StockSession();

    public static BannerSession Banner {
        get { return Instance._Banner; }
    }
    private BannerSession _Banner = new BannerSession();

    public static OtokoFileSession OtokoFile {
        get { return Instance._OtokoFile; }
    }
    private OtokoFileSession _OtokoFile = new OtokoFileSession();

    public static EventSession Event {
        get { return Instance._Event; }
    }
    private EventSession _Event = new EventSession();

    public static EventAppealTimeSession EventAppealTime {
        get { return Instance._EventAppealTime; }
    }
    private EventAppealTimeSession _EventAppealTime = new EventAppealTimeSession();

    public static OtokoZukanSession OtokoZukan { // 男図鑑
        get { return Instance._OtokoZukan; }
    }
    private OtokoZukanSession _OtokoZukan = new OtokoZukanSession();

    public static EventRankingSession EventRanking {
        get { return Instance._EventRanking; }
    }
    private EventRankingSession _EventRanking = new EventRankingSession();

    public static MyFileSession MyFile { // ファイル
        get { return Instance._MyFile; }
    }
    private MyFileSession _MyFile = new MyFileSession();

    public static JudgeSession Judge {
        get { return Instance._Judge; }
    }
    private JudgeSession _Judge = new JudgeSession();

    public static DoubtTwoAppealTimeSession DoubtTwoAppealTime {
        get {return Instance._DoubtTwoAppealTime;}
    }
    private DoubtTwoAppealTimeSession _DoubtTwoAppealTime = new DoubtTwoAppealTimeSession();

    public static DoubtTwoStoryMapSession DoubtTwoStoryMap {
        get {return Instance._DoubtTwoStoryMap;}
    }
    private DoubtTwoStoryMapSession _DoubtTwoStoryMap = new DoubtTwoStoryMapSession();

    /// <summary>
    /// Callers that kept a reference to a session from before the reset still hold the old object,
    /// because the new instance creates new sessions. Read sessions again through these properties
    /// after a reset.
    /// </summary>
    public static void ResetSession() {
        // This must come first: setting the flag before recreation would change the StorySession
        // that is about to be discarded.
        ReCreatePermanent<SessionManager>();

        // 再生可能フラグ関連の初期化
        Story.PlayableFlag = true;
    }

    public static DoubtTwoStoryChatTalkDetailSession DoubtTwoStoryChatPost {
        get {return Instance._DoubtTwoStoryChatPost;}
    }
    private DoubtTwoStoryChatTalkDetailSession _DoubtTwoStoryChatPost = new DoubtTwoStoryChatTalkDetailSession();

    public static DoubtTwoStoryChatTalkListSession DoubtTwoStoryChatTalk {
        get {return Instance._DoubtTwoStoryChatTalk;}
    }
    private DoubtTwoStoryChatTalkListSession _DoubtTwoStoryChatTalk = new DoubtTwoStoryChatTalkListSession();

    public static JudgeStorySession JudgeStory {
        get {return Instance._JudgeStory;}
    }
    private JudgeStorySession _JudgeStory = new JudgeStorySession();

    public static VoteRankingSession VoteRanking {
        get {return Instance._VoteRanking;}
    }
    private VoteRankingSession _VoteRanking = new VoteRankingSession();

    public static MatchingSession Matching {
        get {return Instance._Matching;}
    }
    private MatchingSession _Matching = new MatchingSession();

    public static JudgeCommentSendSession CommentSend {
        get {return Instance._CommentSend;}
    }
    private JudgeCommentSendSession _CommentSend = new JudgeCommentSendSession();

    /// <summary>
    /// Resolved on every access, not cached, so a recreated instance takes effect at once for all
    /// static getters.
    /// </summary>
    private static SessionManager Instance {
        get { return GetInstance<SessionManager>(); }
    }

}
