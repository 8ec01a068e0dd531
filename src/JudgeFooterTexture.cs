using LANNEZO.Core;

/// <summary>
/// 審査結果画面　フッター 共通テクスチャ
/// </summary>
public class JudgeFooterTexture
{
	/// <summary>
	/// フッターの土台
	/// </summary>
	public static readonly IVFTexture JudgeFooterBg = new DlTexture("bg_judge_footer.png");

	/// <summary>
	/// マイページボタン
	/// </summary>
	public static readonly IVFTexture JudgeMypage = new DlTexture("button_judge_footer_mypage.png");

	/// <summary>
	/// ステータスボタン
	/// </summary>
	public static readonly IVFTexture JudgeStatus = new DlTexture("button_judge_footer_status.png");

	/// <summary>
	/// 投票ボタン
	/// </summary>
	public static readonly IVFTexture JudgeVote = new DlTexture("button_judge_footer_vote.png");

	/// <summary>
	/// フィーバー時の投票ボタン
	/// </summary>
	public static readonly IVFTexture JudgeVoteFever = new DlTexture("button_judge_footer_vote_happyhour.png");

	/// <summary>
	/// 決選予想ボタン
	/// </summary>
	public static readonly IVFTexture JudgeForecast = new DlTexture("button_judge_footer_forecast.png");

	/// <summary>
	/// ランキングボタン
	/// </summary>
	public static readonly IVFTexture JudgeRanking = new DlTexture("button_judge_footer_ranking.png");

	/// <summary>
	/// コメントボタン
	/// </summary>
	public static readonly IVFTexture JudgeComment = new DlTexture("button_judge_footer_comment.png");

}
