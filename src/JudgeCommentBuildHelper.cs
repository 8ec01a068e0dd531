/*
 * Create first bumps a shared generation counter, then, if comment display is on, builds one panel
 * holding a background for each comment in the current list, each with a profile image and a
 * one-line label as children. Each background removes itself once its own display time has passed.
 * The panel removes itself once a later Create has run or display has been turned off.
 */
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 浮気探偵判定のストーリー中のコメント。いまの行のコメントを、それぞれの位置に種類の背景と
/// プロフィール画像つきで、大きさに合わせて出し、表示時間（秒）が過ぎたら消す。
/// 作るたびに前の行のコメントを消す。コメント表示がオフならば何も出さず、オフにされたら消す。
/// </summary>
public static class JudgeCommentBuildHelper
{
	/// <summary> 作った回数。古い回のパネルは消える。</summary>
	private static int Generation;

	private static readonly Vector3 LargeScale = new Vector3(1.5f, 1.5f, 1f);

	private enum Depth
	{
		Comment,
		Profile,
		Label,
	}

	public static void Create()
	{
		// The counter goes up before the display check, so even a call that builds nothing still
		// retires the panel of the previous call.
		var generation = ++Generation;
		if (!SessionManager.JudgeStory.IsJudgeStoryCommentDisplay)
		{
			return;
		}
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.AnimationPanel;
		foreach (var comment in SessionManager.JudgeStory.CurrentJudgeCommentList)
		{
			// The end time is fixed when the comment is built: Time.time 12.0 with a display time
			// of 3 removes it on the first frame at 15.0 or later.
			var endTime = Time.time + comment.CommentDisplayTime;
			var background = new VFGameObjectBuilder
			{
				NameAndDepth = Depth.Comment,
				Sprite = comment.CommentType == CommentType.Bad ? JudgeCommentAtlas.BadComment : JudgeCommentAtlas.GoodComment,
				Width = 400,
				Height = 60,
				LocalPosition = new VFPosition(comment.CommentPositionX, comment.CommentPositionY, 0f),
				LocalScale = comment.CommentLargeScale == JudgeCommentLargeType.Large ? LargeScale : Vector3.one,
				HasBoxCollider = false,
				IsDestroy = () => Time.time >= endTime,
			};
			background.Children.Add(new VFGameObjectBuilder
			{
				NameAndDepth = Depth.Profile,
				Texture = new DlTexture(comment.CommentProfile),
				LocalPosition = new VFPosition(-170f, 0f, 0f),
				HasBoxCollider = false,
			});
			background.Children.Add(new VFLabelBuilder
			{
				NameAndDepth = Depth.Label,
				Message = new VFMessage(comment.CommentSentence),
				Font = ResourceFont.MainFont,
				FontSize = 20,
				FontColor = Color.white,
				Width = 320,
				Height = 30,
				LocalPosition = new VFPosition(30f, 0f, 0f),
				MaxLine = 1,
				Overflow = UILabel.Overflow.ResizeFreely,
			});
			panel.Children.Add(background);
		}
		// The lambda captures this call's generation, so one more Create makes it differ from
		// Generation and the old panel goes.
		panel.IsDestroy += () => generation != Generation || !SessionManager.JudgeStory.IsJudgeStoryCommentDisplay;
		panel.Create();
	}
}
