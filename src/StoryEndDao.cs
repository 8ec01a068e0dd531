/*
 * Requests WebCgi.StoryEnd and uses AbstractStoryDao's parsing. The constructor captures the
 * session's story indicator setting before forcing it to true. The captured value then drives both
 * indicator properties for this request.
 */
using LANNEZO.Core;

/// <summary>
/// ストーリーエピローグデータアクセスオブジェクト
/// </summary>
public class StoryEndDao : AbstractStoryDao
{
	private bool IndicatorFlag;

	public StoryEndDao( System.Action<bool> callback ) : base( callback )
	{
		// Reading before the assignment matters; reading afterwards would always give true.
		IndicatorFlag = SessionManager.Story.IsShowIndicator;
		SessionManager.Story.IsShowIndicator = true;
	}

	protected override IVFCgi Cgi
	{
		get { return WebCgi.StoryEnd; }
	}

	protected override bool IsShowIndicator
	{
		get { return IndicatorFlag; }
	}

	protected override bool IsHideIndicator
	{
		get { return IndicatorFlag; }
	}
}
