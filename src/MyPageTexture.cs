/*
 * Declares shared, read-only texture handles, each created once before the class is first used and
 * then reused by every caller.
 */
using LANNEZO.Core;

public static class MyPageTexture
{
	/// <summary>
	/// The four VFTexture entries pair a file name with the same ResourceDirectory.MyPageTexture,
	/// so changing that directory changes all four together.
	/// </summary>
	public static readonly IVFTexture Background = new VFTexture("bg_mypage.png", ResourceDirectory.MyPageTexture);

	public static readonly IVFTexture MenuBase = new VFTexture("bg_mypage_menubase.png", ResourceDirectory.MyPageTexture);

	public static readonly IVFTexture HeroinePortion = new VFTexture("object_mypage_pattern_heroine.png", ResourceDirectory.MyPageTexture);

	public static readonly IVFTexture EarlyClearPopup = new VFTexture("object_mypage_popup_earlyclear.png", ResourceDirectory.MyPageTexture);

	/// <summary>
	/// From here on each texture is a DlTexture built from its file name alone, with no directory
	/// argument.
	/// </summary>
	public static readonly IVFTexture ZukanLevelUpPopupBGNormal = new DlTexture("bg_otokozukanlevelup_popup_normal.png");

	public static readonly IVFTexture ZukanLevelUpPopupBGSpecal = new DlTexture("d2_bg_otokozukanlevelup_popup_special.png");

	public static readonly IVFTexture EventRankingBonusPopup = new DlTexture("object_event_ranking_bonus_popup_slice.png");

	public static readonly IVFTexture EventRankingBonusPopupItem = new DlTexture("object_event_ranking_bonus_popup_item.png");

	public static readonly IVFTexture BeginnerSetSalePopupBackground = new DlTexture("bg_beginnerset_popup.png");

	public static readonly IVFTexture JudgeOpenButton = new DlTexture("button_mypage_judge_open.png");

	public static readonly IVFTexture JudgeCloseButton = new DlTexture("button_mypage_judge_close.png");

	public static readonly IVFTexture JudgeCalculatingButton = new DlTexture("button_mypage_judge_counting.png");

	public static readonly IVFTexture JudgeVoteRankingBonusPopup = new DlTexture("object_judge_ranking_bonus_popup_slice.png");

	public static readonly IVFTexture JudgeVoteRankingBonusPopupItem = new DlTexture("object_judge_ranking_bonus_popup_item.png");
}
