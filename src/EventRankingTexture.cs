/*
 * Holds the images the event-ranking screens use as shared static IVFTexture fields, so builders
 * such as WhatsEventRankingBuildHelper assign one existing instance instead of making a new
 * texture for each screen. Each field is created once by its static initializer, which the runtime
 * runs before the class is first used, and none can be reassigned because all are readonly. Every
 * field except Transparent is a DlTexture built from a file name; Transparent is a VFTexture. The
 * regions only group fields for reading and have no effect on behaviour, including the inner
 * EventRanking region that repeats an outer region's name.
 */
using LANNEZO.Core;

/// <summary>
/// イベント用画像クラス
/// </summary>
public class EventRankingTexture
{
    #region EventRanking
    /// <summary>背景</summary>
    public static readonly IVFTexture Background = new DlTexture("bg_event_ranking.png");

    /// <summary>what event rankingボタン</summary>
    public static readonly IVFTexture WhatEventRanking = new DlTexture("button_event_ranking_whats_event_ranking.png");

    /// <summary>ランキングタブ(ON)</summary>
    public static readonly IVFTexture RankingTabOn = new DlTexture("button_event_ranking_rank_tab_on.png");

    /// <summary>ランキングタブ(OFF)</summary>
    public static readonly IVFTexture RankingTabOff = new DlTexture("button_event_ranking_rank_tab_off.png");

    /// <summary>報酬ボーダータブ(ON)</summary>
    public static readonly IVFTexture RankingBonusTabOn = new DlTexture("button_event_ranking_bonus_tab_on.png");

    /// <summary>報酬ボーダータブ(OFF)</summary>
    public static readonly IVFTexture RankingBonusTabOff = new DlTexture("button_event_ranking_bonus_tab_off.png");

    /// <summary>「what's eventランキング？」説明ポップアップ</summary>
    public static readonly IVFTexture WhatEventRankingPopup = new DlTexture("object_event_ranking_whats_event_ranking.png");

    /// <summary>プルダウンリストベース</summary>
    public static readonly IVFTexture PulldownBase = new DlTexture("button_event_ranking_pulldown_base.png");

    /// <summary>プルダウンリスト</summary>
    public static readonly IVFTexture PulldownList = new DlTexture("object_event_ranking_pulldown_base_slice.png");

    /// <summary>プルダウンリニア</summary>
    public static readonly IVFTexture PulldownLine = new DlTexture("object_event_ranking_pulldown_line.png");

    /// <summary>プルダウンリストのハイライト</summary>
    public static readonly IVFTexture PulldownHighLight = new DlTexture("object_event_ranking_pulldown_highlight.png");

    /// <summary>透明</summary>
    public static readonly IVFTexture Transparent = new VFTexture("TransparencyBG.png");

    /// <summary>
    /// UserFrame and MyRank have no summary. Judging only by the code, each is one more DlTexture
    /// built from a file name, and nothing in this class ties either one to a row or a player.
    /// Since every builder reads the same shared instance, changing one of these file names changes
    /// the image on every screen that uses the field.
    /// </summary>
    public static readonly IVFTexture UserFrame = new DlTexture("object_event_ranking_base_frame.png");
    /// <summary>
    /// MyRank uses the same object_event_ranking_ prefix as UserFrame but a different asset,
    /// object_event_ranking_player_selected_frame. Both fields are static and readonly, so choosing
    /// which frame a screen shows is done in the builder that reads them, not here.
    /// </summary>
    public static readonly IVFTexture MyRank = new DlTexture("object_event_ranking_player_selected_frame.png");
    #endregion

    #region ランキングメダル
    /// <summary>No.1 メダル</summary>
    public static readonly IVFTexture No1 = new DlTexture("icon_event_ranking_medal_rank_1.png");
    /// <summary>No.2 メダル</summary>
    public static readonly IVFTexture No2 = new DlTexture("icon_event_ranking_medal_rank_2.png");
    /// <summary>No.3 メダル</summary>
    public static readonly IVFTexture No3 = new DlTexture("icon_event_ranking_medal_rank_3.png");
    /// <summary>メダル以外</summary>
    public static readonly IVFTexture Rank = new DlTexture("icon_event_ranking_medal_rank_rank.png");
    #endregion

    #region BonusRanking
    #region EventRanking
    /// <summary>報酬ボーダー画像</summary>
    public static readonly IVFTexture Border = new DlTexture("object_event_ranking_bonus_border.png");
    /// <summary>報酬ボーダーチェックアイコン</summary>
    public static readonly IVFTexture BorderCheckButton = new DlTexture("button_event_ranking_check_bonus_border.png");
    /// <summary>報酬ボーダーチェック(ポップアップ大)</summary>
    public static readonly IVFTexture BorderCheckPopupLarge = new DlTexture("bg_event_ranking_check_bonus_border_popup.png");
    /// <summary>報酬ボーダーチェック(ポップアップ小)</summary>
    public static readonly IVFTexture BorderCheckPopupMiddle = new DlTexture("bg_event_ranking_check_bonus_border_popup_middle.png");
    #endregion

    #region ImportTranslate
    #region WhatsEventRancing
    /// <summary>自分のファイルデフォルト画像</summary>
    public static readonly IVFTexture MyFileDefault = new DlTexture("object_event_icon_otokofile_question.png");
    /// <summary>チャーム画像</summary>
    public static readonly IVFTexture Charm = new DlTexture("object_popup_charm_bishop_right.png");
    /// <summary>ポップアップ背景</summary>
    public static readonly IVFTexture PopupBase = new DlTexture("bg_common_popup_base_slim.png");
    #endregion
    #endregion

    #region RankingBonus
    /// <summary>ボーダー一覧画面の下段の帯(枠)</summary>
    public static readonly IVFTexture RankingBonusFrame = new DlTexture("object_event_ranking_base_frame_bonus.png");
    /// <summary>計算中画像</summary>
    public static readonly IVFTexture CalculatingImage = new DlTexture("object_event_ranking_doubtyna_processing.png");
    /// <summary>報酬ボーダー下段の「あなたは下記報酬がもらえます」の部分の画像</summary>
    public static readonly IVFTexture WithinBonusRange = new DlTexture("object_event_ranking_bonus_in_range.png");
    /// <summary>報酬ボーダー一覧の白い背景との青枠</summary>
    public static readonly IVFTexture BonusTabScrollView = new DlTexture("bg_event_ranking_scroll_area.png");
    /// <summary>モテ度の枠</summary>
    public static readonly IVFTexture BorderMotedoFrame = new DlTexture("object_event_ranking_check_bonus_border_base.png"); 
    #endregion
    #endregion
}
