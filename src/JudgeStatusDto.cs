using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Everything needed for one judge status view, grouped by section.
/// </summary>
public class JudgeStatusDto {
	
	/// <summary>
	///	ロゴ画像.
	/// </summary>
	public IVFTexture LogoImage { get; set; }

	/// <summary>
	/// 判定カード枚数
	/// </summary>
	public int OwnCardCount { get; set; }
	
	/// <summary>
	///	投票数情報.
	/// </summary>
	public JudgeStatusVoteCountDto VoteCountInfo { get; set; }
	
	/// <summary>
	///	予想情報.
	/// </summary>
	public JudgeStatusForecastDto ForecastInfo { get; set; }
	
	/// <summary>
	///	コメント情報.
	/// </summary>
	public JudgeStatusCommentListDto CommentInfo { get; set; }
}
