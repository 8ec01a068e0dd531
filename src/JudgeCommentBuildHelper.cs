using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 浮気探偵判定のストーリー中のコメント。いまの行のコメントを、それぞれの位置に出す。
/// 作るたびに前の行のコメントを消す。コメント表示がオフならば何も出さない。
/// </summary>
public static class JudgeCommentBuildHelper
{
	/// <summary> 作った回数。古い回のパネルは消える。</summary>
	private static int Generation;

	private enum Depth
	{
		Comment,
	}

	public static void Create()
	{
		var generation = ++Generation;
		if (!SessionManager.JudgeStory.IsJudgeStoryCommentDisplay)
		{
			return;
		}
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.AnimationPanel;
		foreach (var comment in SessionManager.JudgeStory.CurrentJudgeCommentList)
		{
			panel.Children.Add(new VFLabelBuilder
			{
				NameAndDepth = Depth.Comment,
				Message = new VFMessage(comment.CommentSentence),
				Font = ResourceFont.MainFont,
				FontSize = 20,
				FontColor = Color.white,
				Width = 400,
				Height = 30,
				LocalPosition = new VFPosition(comment.CommentPositionX, comment.CommentPositionY, 0f),
				MaxLine = 1,
				Overflow = UILabel.Overflow.ResizeFreely,
			});
		}
		panel.IsDestroy += () => generation != Generation;
		panel.Create();
	}
}
