/*
 * Holds the vote ranking screen images as shared static fields, each wrapping one image file name
 * in a DlTexture exposed as IVFTexture. Callers read the fields directly, with no setup call.
 * Because the fields are static readonly, the type initializer builds each texture object once,
 * and every access returns that same instance. The fields cover the background and help button,
 * the two tab pairs, the pulldown parts, the row frames and medals, the bonus border items and the
 * popup parts.
 */
using LANNEZO.Core;

public class VoteRankingTexture
{
    public static readonly IVFTexture Background = new DlTexture("bg_judge_vote_ranking.png");
    public static readonly IVFTexture WhatsVoteRanking = new DlTexture("button_judge_vote_ranking_expalin.png");

    /// <summary>
    /// Each tab has separate on and off images: one pair for the plain ranking tab and one pair for
    /// the bonus tab.
    /// </summary>
    public static readonly IVFTexture RankingTabOn = new DlTexture("button_judge_ranking_rank_tab_on.png");
    public static readonly IVFTexture RankingTabOff = new DlTexture("button_judge_ranking_rank_tab_off.png");
    public static readonly IVFTexture RankingBonusTabOn = new DlTexture("button_judge_ranking_bonus_tab_on.png");
    public static readonly IVFTexture RankingBonusTabOff = new DlTexture("button_judge_ranking_bonus_tab_off.png");

    public static readonly IVFTexture WhatsVoteRankingPopup = new DlTexture("object_judge_ranking_whats_vote_ranking.png");

    /// <summary>
    /// The pulldown is assembled from four images: a base button, a list slice, a separator line
    /// and a highlight.
    /// </summary>
    public static readonly IVFTexture PulldownBase = new DlTexture("button_judge_ranking_pulldown_base.png");
    public static readonly IVFTexture PulldownList = new DlTexture("object_judge_ranking_pulldown_base_slice.png");
    public static readonly IVFTexture PulldownLine = new DlTexture("object_judge_ranking_pulldown_line.png");
    public static readonly IVFTexture PulldownHighLight = new DlTexture("object_judge_ranking_pulldown_highlight.png");

    public static readonly IVFTexture UserFrame = new DlTexture("object_judge_ranking_base_frame.png");
    public static readonly IVFTexture MyRank = new DlTexture("object_judge_ranking_player_selected_frame.png");
    /// <summary>
    /// No1 to No3 are the medal icons for ranks one to three, and Rank is a separate medal icon.
    /// </summary>
    public static readonly IVFTexture No1 = new DlTexture("icon_judge_ranking_medal_rank_1.png");
    public static readonly IVFTexture No2 = new DlTexture("icon_judge_ranking_medal_rank_2.png");
    public static readonly IVFTexture No3 = new DlTexture("icon_judge_ranking_medal_rank_3.png");
    public static readonly IVFTexture Rank = new DlTexture("icon_judge_ranking_medal_rank_rank.png");

    public static readonly IVFTexture Border = new DlTexture("object_judge_ranking_bonus_border.png");
    public static readonly IVFTexture BorderCheckButton = new DlTexture("button_judge_ranking_check_bonus_border.png");

    /// <summary>
    /// The border check popup background comes in a large size and a middle size.
    /// </summary>
    public static readonly IVFTexture BorderCheckPopupLarge = new DlTexture("bg_judge_ranking_check_bonus_border_popup.png");
    public static readonly IVFTexture BorderCheckPopupMiddle = new DlTexture("bg_judge_ranking_check_bonus_border_popup_middle.png");

    public static readonly IVFTexture MyFileDefault = new DlTexture("object_judge_icon_otokofile_question.png");
    public static readonly IVFTexture Charm = new DlTexture("object_popup_charm_bishop_right.png");
    public static readonly IVFTexture PopupBase = new DlTexture("bg_common_popup_base_slim.png");

    public static readonly IVFTexture RankingBonusFrame = new DlTexture("object_judge_ranking_base_frame_bonus.png");
    /// <summary>
    /// These fields cover the bonus tab rows: a bonus frame, an image named as processing and an
    /// in-range marker.
    /// </summary>
    public static readonly IVFTexture CalculatingImage = new DlTexture("object_judge_ranking_doubtyna_processing.png");
    public static readonly IVFTexture WithinBonusRange = new DlTexture("object_judge_ranking_bonus_in_range.png");

    public static readonly IVFTexture BonusTabScrollView = new DlTexture("bg_judge_ranking_scroll_area.png");

    public static readonly IVFTexture BorderVoteCountFrame = new DlTexture("object_judge_vote_ranking_check_bonus_border_base.png");
}
