/*
 * Seven downloaded textures for the status popup: one image per approach row A to D, the popup and
 * vote count backgrounds, and the image shown where a row has no comment.
 */
using LANNEZO.Core;

/// <summary>
/// 浮気探偵判定のステータスポップアップのテクスチャ
/// </summary>
public class JudgeStatusTexture
{
	/// <summary>
	/// The popup helper places these four in an array and labels each row A to D by its index.
	/// </summary>
	public static readonly IVFTexture ApproachA = new DlTexture("judge_status_approach_a.png");
	public static readonly IVFTexture ApproachB = new DlTexture("judge_status_approach_b.png");
	public static readonly IVFTexture ApproachC = new DlTexture("judge_status_approach_c.png");
	public static readonly IVFTexture ApproachD = new DlTexture("judge_status_approach_d.png");
	public static readonly IVFTexture BgPopup = new DlTexture("judge_status_bg_popup.png");
	public static readonly IVFTexture BgVoteCount = new DlTexture("judge_status_bg_vote_count.png");
	public static readonly IVFTexture NoComment = new DlTexture("judge_status_no_comment.png");
}
