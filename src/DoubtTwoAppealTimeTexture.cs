/*
 * Gathers the season-two appeal time textures as static readonly fields, each a DlTexture made
 * from one PNG file name with the d2_appealtime_ prefix. The fields are built once, on first use
 * of the class, and every reader shares the same instances. Being readonly, they cannot be swapped
 * at run time, so changing a picture means changing its file name here. Entries are listed in
 * alphabetical order of file name.
 */
using LANNEZO.Core;

/// <summary>
/// 2期の魅ためタイムのテクスチャ
/// </summary>
public class DoubtTwoAppealTimeTexture
{
	/// <summary>
	/// The three choice buttons differ only in the letter of their file name, matching the A, B and
	/// C choices.
	/// </summary>
	public static readonly IVFTexture AppealAgainButton = new DlTexture("d2_appealtime_appeal_again_button.png");
	public static readonly IVFTexture ChoiceAButton = new DlTexture("d2_appealtime_choice_a_button.png");
	public static readonly IVFTexture ChoiceBButton = new DlTexture("d2_appealtime_choice_b_button.png");
	public static readonly IVFTexture ChoiceCButton = new DlTexture("d2_appealtime_choice_c_button.png");
	public static readonly IVFTexture CoinShopButton = new DlTexture("d2_appealtime_coin_shop_button.png");
	public static readonly IVFTexture DoubtynaComment = new DlTexture("d2_appealtime_doubtyna_comment.png");
	public static readonly IVFTexture DoubtynaIcon = new DlTexture("d2_appealtime_doubtyna_icon.png");
	public static readonly IVFTexture ExplanationBackground = new DlTexture("d2_appealtime_explanation_background.png");
	public static readonly IVFTexture ExplanationButton = new DlTexture("d2_appealtime_explanation_button.png");
	/// <summary>
	/// The fever banner area comes in three variants: excellent, success and top.
	/// </summary>
	public static readonly IVFTexture FeverBannerAreaExcellent = new DlTexture("d2_appealtime_fever_banner_area_excellent.png");
	public static readonly IVFTexture FeverBannerAreaSuccess = new DlTexture("d2_appealtime_fever_banner_area_success.png");
	public static readonly IVFTexture FeverBannerAreaTop = new DlTexture("d2_appealtime_fever_banner_area_top.png");
	public static readonly IVFTexture GapToGoalmotedoScoreFrame = new DlTexture("d2_appealtime_gap_to_goalmotedo_score_frame.png");
	public static readonly IVFTexture GotMotedoScoreFrame = new DlTexture("d2_appealtime_got_motedo_score_frame.png");
	public static readonly IVFTexture RandomCommentBase = new DlTexture("d2_appealtime_random_comment_base.png");
	public static readonly IVFTexture ResultCurrentMotedoScoreFrame = new DlTexture("d2_appealtime_result_current_motedo_score_frame.png");
	/// <summary>
	/// Result pictures come in pairs, a background and an icon, one pair for excellent and one for
	/// good.
	/// </summary>
	public static readonly IVFTexture ResultExcellentBackground = new DlTexture("d2_appealtime_result_excellent_background.png");
	public static readonly IVFTexture ResultExcellentIcon = new DlTexture("d2_appealtime_result_excellent_icon.png");
	public static readonly IVFTexture ResultGoodBackground = new DlTexture("d2_appealtime_result_good_background.png");
	public static readonly IVFTexture ResultGoodIcon = new DlTexture("d2_appealtime_result_good_icon.png");
	/// <summary>
	/// Stamina uses a count base plus separate on and off icons.
	/// </summary>
	public static readonly IVFTexture StaminaCountBase = new DlTexture("d2_appealtime_stamina_count_base.png");
	public static readonly IVFTexture StaminaOffIcon = new DlTexture("d2_appealtime_stamina_off_icon.png");
	public static readonly IVFTexture StaminaOnIcon = new DlTexture("d2_appealtime_stamina_on_icon.png");
	/// <summary>
	/// The start button and its base are separate files, as are the top screen's background and
	/// button.
	/// </summary>
	public static readonly IVFTexture StartButton = new DlTexture("d2_appealtime_start_button.png");
	public static readonly IVFTexture StartButtonBase = new DlTexture("d2_appealtime_start_button_base.png");
	public static readonly IVFTexture TopBackground = new DlTexture("d2_appealtime_top_background.png");
	public static readonly IVFTexture TopButton = new DlTexture("d2_appealtime_top_button.png");
	public static readonly IVFTexture TopCurrentMotedoScoreFrame = new DlTexture("d2_appealtime_top_current_motedo_score_frame.png");
}
