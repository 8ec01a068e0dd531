/*
 * Holds static, read-only handles to the downloadable textures used by the judge my-page scene and
 * its menu popup, each identified by an image file name.
 */
using LANNEZO.Core;

public class JudgeMypageTexture
{
	public static readonly IVFTexture Background = new DlTexture("bg_judge_mypage.png");

	public static readonly IVFTexture ApproachStoryStart = new DlTexture("button_judge_mypage_start.png");

	public static readonly IVFTexture VoteButton = new DlTexture("button_judge_mypage_vote.png");

	public static readonly IVFTexture ForecastButton = new DlTexture("button_judge_mypage_forecast.png");

	public static readonly IVFTexture VoteButtonBadge = new DlTexture("button_judge_mypage_vote_badge.png");

	public static readonly IVFTexture ForecastButtonBadge = new DlTexture("button_judge_mypage_forecast_badge.png");

	public static readonly IVFTexture LimitDateBadge = new DlTexture("object_judge_mypage_badge.png");

	public static readonly IVFTexture MenuButton = new DlTexture("button_judge_mypage_menu.png");

	public static readonly IVFTexture MenuBase = new DlTexture("bg_judge_mypage_menu_popup.png");

	public static readonly IVFTexture CommentButton = new DlTexture("button_judge_mypage_menu_comment.png");

	public static readonly IVFTexture RankingButton = new DlTexture("button_judge_mypage_menu_ranking.png");

	public static readonly IVFTexture MatchingButton = new DlTexture("button_judge_mypage_menu_matching.png");

	public static readonly IVFTexture JudgeInfoButton = new DlTexture("button_judge_mypage_menu_info.png");

	/// <summary>
	/// HappyHour1 is the static "off" badge, and HappyHour2 is the "on" image that blinks above it.
	/// </summary>
	public static readonly IVFTexture HappyHour1 = new DlTexture("object_judge_common_happyhour_off.png");

	public static readonly IVFTexture HappyHour2 = new DlTexture("object_judge_common_happyhour_on.png");
}
