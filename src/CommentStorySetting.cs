/// <summary>
/// コメントストーリーの再生設定。
/// </summary>
public static class CommentStorySetting
{
	/// <summary>
	/// サーバーが自動再生を指定したコメントストーリーは、オートで始める。
	/// ストーリー開始時の CheckAndContinueForward がこのフラグでオートを始める。
	/// </summary>
	public static void CommentStoryStartAutoSetting()
	{
		if (SessionManager.JudgeStory.IsCommentStoryAutoFromWeb)
		{
			SessionManager.Story.AutoForwardContinueFlag = true;
		}
	}
}
