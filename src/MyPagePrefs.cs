/*
 * Keeps in prefs when each my-page popup was last shown, plus one episode ID for the early-clear
 * popup. Every date property is a string that reads "0" until something is saved, and the episode
 * ID reads 0. Each getter and setter pair maps to exactly one key of the private enum. Strings are
 * stored as given; nothing here parses or checks their format.
 */
using LANNEZO.Core;

public class MyPagePrefs : AbstractVFPrefs
{
    /// <summary>
    /// Used only as keys for Load and Save; each member's summary names the popup whose state that
    /// key holds.
    /// </summary>
    private enum MyPagePrefsKey
    {
        /// <summary>
        /// リードポップアップ表示日時
        /// </summary>
        LeadPopupDateAndTime,

        /// <summary>
        /// 早期クリアポップアップ表示日時
        /// </summary>
        EarlyClearPopupDateAndTime,

        /// <summary>
        /// 早期クリアポップアップ対象エピソードID
        /// </summary>
        EarlyClearPopupEpisodeId,

        /// <summary>
        /// お知らせ（新規投稿）ポップアップ表示日時
        /// </summary>
        AnnouncementPopup1DateAndTime,

        /// <summary>
        /// お知らせ（新規投稿以外）ポップアップ表示日時
        /// </summary>
        AnnouncementPopup2DateAndTime,

        /// <summary>
        /// 約１ヶ月更新なしポップアップ表示日時
        /// </summary>
        AnnouncementPopup3DateAndTime,

        /// <summary>
        /// 裁判エントリポップアップ
        /// </summary>
        EntryPopupDateAndTime,

        /// <summary>
        /// イベントエントリポップアップ
        /// </summary> 
        EventEntryPopupDateAndTime,

        /// <summary>
        /// ダウト２リードプロローグポップアップ
        /// </summary>
        DoubtTwoLeadPopupDateAndTime,

        /// <summary>
        /// ファイルハントタイムセールポップアップ
        /// </summary>
        FileHuntTimeSalePopupDateAndTime,

        /// <summary>
        /// 初心者セットセールポップアップ
        /// </summary>
        BeginnerSetSalePopupDateAndTime,

        /// <summary>
        /// 裁判エントリポップアップ
        /// </summary>
        JudgeEntryPopupDateAndTime,
    }

    /// <summary>
    /// Returns "0", not null or empty, until a value has been saved.
    /// </summary>
    public static string ShowedLeadPopupDateAndTime
    {
        get { return Load(MyPagePrefsKey.LeadPopupDateAndTime, "0"); }
        set { Save(MyPagePrefsKey.LeadPopupDateAndTime, value); }
    }

    public static string ShowedEarlyClearPopupDateAndTime
    {
        get { return Load(MyPagePrefsKey.EarlyClearPopupDateAndTime, "0"); }
        set { Save(MyPagePrefsKey.EarlyClearPopupDateAndTime, value); }
    }
    
    /// <summary>
    /// Kept as an int, unlike its string date partner, and 0 until an episode has been saved.
    /// </summary>
    public static int ShowedEarlyClearPopupEpisodeId
    {
        get { return Load(MyPagePrefsKey.EarlyClearPopupEpisodeId, 0); }
        set { Save(MyPagePrefsKey.EarlyClearPopupEpisodeId, value); }
    }

    /// <summary>
    /// The three announcement popups keep separate timestamps, so writing one leaves the other two
    /// unchanged.
    /// </summary>
    public static string ShowedAnnouncementPopup1DateAndTime
    {
        get { return Load(MyPagePrefsKey.AnnouncementPopup1DateAndTime, "0"); }
        set { Save(MyPagePrefsKey.AnnouncementPopup1DateAndTime, value); }
    }

    public static string ShowedAnnouncementPopup2DateAndTime
    {
        get { return Load(MyPagePrefsKey.AnnouncementPopup2DateAndTime, "0"); }
        set { Save(MyPagePrefsKey.AnnouncementPopup2DateAndTime, value); }
    }

    public static string ShowedAnnouncementPopup3DateAndTime
    {
        get { return Load(MyPagePrefsKey.AnnouncementPopup3DateAndTime, "0"); }
        set { Save(MyPagePrefsKey.AnnouncementPopup3DateAndTime, value); }
    }

    /// <summary>
    /// Uses its own key, separate from ShowedJudgeEntryPopupDateAndTime, even though both enum
    /// members carry the same summary.
    /// </summary>
    public static string ShowedEntryPopupDateAndTime
    {
        get { return Load(MyPagePrefsKey.EntryPopupDateAndTime, "0"); }
        set { Save(MyPagePrefsKey.EntryPopupDateAndTime, value); }
    }

    public static string ShowedEventEntryPopupDateAndTime
    {
        get { return Load(MyPagePrefsKey.EventEntryPopupDateAndTime, "0"); }
        set { Save(MyPagePrefsKey.EventEntryPopupDateAndTime, value); }
    }

    public static string ShowedDoubtTwoLeadPopupDateAndTime
    {
        get { return Load(MyPagePrefsKey.DoubtTwoLeadPopupDateAndTime, "0"); }
        set { Save(MyPagePrefsKey.DoubtTwoLeadPopupDateAndTime, value); }
    }

    /// <summary>
    /// Each sale popup likewise has its own key and timestamp.
    /// </summary>
    public static string ShowedFileHuntTimeSalePopupDateAndTime
    {
        get { return Load(MyPagePrefsKey.FileHuntTimeSalePopupDateAndTime, "0"); }
        set { Save(MyPagePrefsKey.FileHuntTimeSalePopupDateAndTime, value); }
    }

    public static string ShowedBeginnerSetSalePopupDateAndTime
    {
        get { return Load(MyPagePrefsKey.BeginnerSetSalePopupDateAndTime, "0"); }
        set { Save(MyPagePrefsKey.BeginnerSetSalePopupDateAndTime, value); }
    }
    
    /// <summary>
    /// Reads and writes JudgeEntryPopupDateAndTime, not EntryPopupDateAndTime; the two values
    /// change independently.
    /// </summary>
    public static string ShowedJudgeEntryPopupDateAndTime
    {
        get { return Load(MyPagePrefsKey.JudgeEntryPopupDateAndTime, "0"); }
        set { Save(MyPagePrefsKey.JudgeEntryPopupDateAndTime, value); }
    }

}
