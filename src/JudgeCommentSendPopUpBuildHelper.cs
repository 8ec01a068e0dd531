/*
 * Builds and shows a popup where the user picks one of four plans (A to D), marks a comment as
 * good or bad, types a short comment and sends it. Create resets the shared static state, starts
 * loading the banned-word list if it isn't loaded yet, and builds the panel tree of nested
 * builders. The button and input callbacks all read and write the single static SendJudgeComment,
 * and the panel closes when its IsDestroy delegate sees the static IsDestroy flag become true.
 * Sending validates the text and, if it passes, stores the comment in the session, closes the
 * popup and runs a confirmation request.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using LANNEZO.Core;

public static class JudgeCommentSendPopUpBuildHelper
{
	/// <summary>
	/// Grid coordinates for the four plan buttons: A at (-100, 245), B at (100, 245), C at (-100,
	/// 118) and D at (100, 118).
	/// </summary>
	private const float LeftPosX = -100f;
	private const float RightPosX = 100f;
	private const float TopPosY = 245f;
	private const float BottomPosY = 118f;
	private const string SYS_CHAR_SET = "UTF-8";
	/// <summary>
	/// Shared by every callback in the popup; Create replaces it on each open, so the callbacks of
	/// a previous popup would also write to the new one.
	/// </summary>
	static CommentInfoDto SendJudgeComment;
	static bool IsDestroy;
	static CSVReader csvReader;
	/// <summary>
	/// Stays null until LoadNgWordText finishes, and the send button ignores taps while it is null.
	/// </summary>
	static IList<string> NgWordList;

	public static void Create(CommentInfoDto comment = null)
	{
		// The flag must be cleared before the panel is built, because the panel's IsDestroy
		// delegate reads it and a true left over from the last close would dismiss the new popup.
		IsDestroy = false;
		SendJudgeComment = comment ?? new CommentInfoDto();

		// An empty list counts as not loaded, so a load that produced no words is retried on the
		// next open.
		if (NgWordList == null || NgWordList.Count == 0)
		{
			VFSceneManager.SceneController.StartCoroutine(LoadNgWordText());
		}

		// The panel is built right away without waiting for the banned-word coroutine to finish.
		CreateCommentPopUpPanel().Create();
	}

	/// <summary>
	/// Values follow declaration order, from Mask = 0 to Button = 6.
	/// </summary>
	private enum Depth
	{
		Mask,
		PopupBase,
		Background,
		ScrollViewParent,
		Logo,
		Label,
		Button
	}

	private enum ScrollDepth
	{
		Background,
		Button,
		Label,
		TextArea
	}

	private static IVFPanelBuilder CreateCommentPopUpPanel()
	{
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.CommentSendPopUp;
		panel.Children.Add(CreatePopUpBaseBuilder());
		panel.Children.Add(CreateMask());
		// The delegate reads the static flag each time it is called, so setting IsDestroy anywhere
		// in this class closes the panel.
		panel.IsDestroy += () => IsDestroy;

		return panel;
	}

	private static IVFGameObjectBuilder CreateHeaderLogoBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.Texture = JudgeCommentSendTexture.JudgeCommentLogo;
		builder.NameAndDepth = Depth.Logo;
		builder.LocalPosition = new VFPosition(0, 285, 0);

		return builder;
	}


	private static IVFGameObjectBuilder CreateCloseButtonBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.Sprite = PopUpAtlas.ButtonPopupClose;
		builder.NameAndDepth = Depth.Button;
		builder.Position = new VFPosition(0, -389, 0);
		builder.SE = ResourceSE.SE_02;
		builder.OnClick += () =>
		{
			IsDestroy = true;
		};

		return builder;
	}



	private static IVFGameObjectBuilder CreateMask()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.Mask;
		builder.Sprite = PopUpAtlas.CommonMaskBackground;
		builder.Position = new VFPosition(VFPositionType.Center);
		builder.Height = ScreenUtil.MaskHeight;
		builder.Width = ScreenUtil.MaskWidth;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		return builder;
	}

	private static IVFGameObjectBuilder CreatePopUpBaseBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.Position = new VFPosition(0, 37, 0);
		builder.Texture = WebViewTexture.PopupBaseTall;
		builder.NameAndDepth = Depth.PopupBase;
		builder.Animation = new PopupAnimation();
		builder.Children.Add(CreatePopUpBgBuilder());
		builder.Children.Add(CreateHeaderLogoBuilder());
		builder.Children.Add(CreateScrollViewParentBuilder());
		builder.Children.Add(CreateCloseButtonBuilder());
		return builder;
	}

	private static IVFGameObjectBuilder CreatePopUpBgBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.Texture = JudgeCommentSendTexture.JudgeCommentSendPopupBackground;
		builder.NameAndDepth = Depth.Background;
		return builder;
	}

	private static IVFGameObjectBuilder CreateScrollViewParentBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.LocalPosition = new VFPosition(0, -93, 0);
		builder.NameAndDepth = Depth.ScrollViewParent;
		builder.Children.Add(CreatePopUpScrollBuilder());
		return builder;
	}

	private static IVFGameObjectBuilder CreatePopUpScrollBuilder()
	{
		var scrollView = new VFScrollViewBuilder((gameobject) =>
		{
			// Runs with the built scroll view object and moves its content back to the start
			// position.
			gameobject.GetComponent<UIScrollView>().ResetPosition();
		});
		scrollView.NameAndDepth = PanelDepth.StatusPopupScrollView;
		scrollView.Width = 500;
		scrollView.Height = 570;
		scrollView.DisableDragIfFits = true;
		scrollView.DragEffect = UIScrollView.DragEffect.Momentum;

		scrollView.Children.Add(CreateBackGround());
		scrollView.Children.Add(CreateApproachButtonBuilder(PlanType.A));
		scrollView.Children.Add(CreateApproachButtonBuilder(PlanType.B));
		scrollView.Children.Add(CreateApproachButtonBuilder(PlanType.C));
		scrollView.Children.Add(CreateApproachButtonBuilder(PlanType.D));
		scrollView.Children.Add(CreateGoodButtonBuilder());
		scrollView.Children.Add(CreateBadButtonBuilder());
		scrollView.Children.Add(CreateCommentSendButtonBuilder());
		scrollView.Children.Add(CreateCommentInputBuilder());
		return scrollView;
	}

	private static IVFGameObjectBuilder CreateBackGround()
	{
		var body = new VFGameObjectBuilder();
		body.NameAndDepth = ScrollDepth.Background;
		body.Texture = JudgeCommentSendTexture.JudgeCommentSendPopUpBody;
		body.LocalPosition = new VFPosition(0, 30, 0);
		return body;
	}

	/// <summary>
	/// The texture names come from the lower-case plan name, so PlanType.C gives
	/// button_judge_comment_send_approach_c_on.png and the matching _off.png.
	/// </summary>
	private static IVFGameObjectBuilder CreateApproachButtonBuilder(PlanType plan)
	{
		var onTexture = new DlTexture(string.Format("button_judge_comment_send_approach_{0}_on.png", plan.ToString().ToLower()));
		var offTexture = new DlTexture(string.Format("button_judge_comment_send_approach_{0}_off.png", plan.ToString().ToLower()));

		var builder = new VFButtonBuilder();
		builder.NameAndDepth = ScrollDepth.Button;

		// When no plan is chosen yet, all four buttons start with their "on" texture; once one is
		// chosen, only that one keeps it.
		if (!SendJudgeComment.Plan.HasValue)
		{
			builder.Texture = onTexture;
		}
		else if (plan == SendJudgeComment.Plan)
		{
			builder.Texture = onTexture;
		}
		else
		{
			builder.Texture = offTexture;
		}

		switch (plan)
		{
			case PlanType.A:
				builder.LocalPosition = new VFPosition(LeftPosX, TopPosY, 0);
				break;

			case PlanType.B:
				builder.LocalPosition = new VFPosition(RightPosX, TopPosY, 0);
				break;

			case PlanType.C:
				builder.LocalPosition = new VFPosition(LeftPosX, BottomPosY, 0);
				break;

			case PlanType.D:
				builder.LocalPosition = new VFPosition(RightPosX, BottomPosY, 0);
				break;
		}

		// The same choice is made again on each update, except that it returns null instead of a
		// texture while no plan is chosen.
		builder.UpdateTexture += () =>
		{
			if (!SendJudgeComment.Plan.HasValue)
			{
				return null;
			}
			else if (plan == SendJudgeComment.Plan)
			{
				return onTexture;
			}
			else
			{
				return offTexture;
			}
		};

		builder.OnClick += () =>
		{
			SendJudgeComment.Plan = plan;
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreateGoodButtonBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = ScrollDepth.Button;
		builder.Sprite = JudgeCommentAtlas.SelectGoodIcon;
		builder.LocalPosition = new VFPosition(-80, -50, 0);
		builder.OnClick += () =>
		{
			SendJudgeComment.Type = CommentType.Good;
		};
		builder.UpdateSprite += () =>
		{
			// While no type is chosen, both icons look selected; after a choice, only the chosen
			// one does.
			if (SendJudgeComment.Type == null)
			{
				return JudgeCommentAtlas.SelectGoodIcon;
			}
			else if (SendJudgeComment.Type == CommentType.Good)
			{
				return JudgeCommentAtlas.SelectGoodIcon;
			}
			else
			{
				return JudgeCommentAtlas.NotSelectGoodIcon;
			}
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreateBadButtonBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = ScrollDepth.Button;
		builder.Sprite = JudgeCommentAtlas.SelectBadIcon;
		builder.LocalPosition = new VFPosition(80, -50, 0);
		builder.OnClick += () =>
		{
			SendJudgeComment.Type = CommentType.Bad;
		};
		builder.UpdateSprite += () =>
		{
			if (SendJudgeComment.Type == null)
			{
				return JudgeCommentAtlas.SelectBadIcon;
			}
			else if (SendJudgeComment.Type == CommentType.Bad)
			{
				return JudgeCommentAtlas.SelectBadIcon;
			}
			else
			{
				return JudgeCommentAtlas.NotSelectBadIcon;
			}
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreateCommentInputBuilder()
	{
		var input = new VFInputBuilder();
		input.LocalPosition = new VFPosition(0, -180, 0);
		input.NameAndDepth = ScrollDepth.TextArea;
		input.Width = 216;
		input.Height = 36;
		input.FontSize = 18;
		input.FontColor = Color.black;
		// This matches the 24-character limit that ValidateJobInfo checks again on send.
		input.CharacterLimit = 24;

		// A comment passed into Create keeps its earlier text when the popup reopens.
		if (SendJudgeComment.Body != null)
		{
			input.Message = SendJudgeComment.Body;
		}

		input.OnChange += (message) =>
		{
			SendJudgeComment.Body = message;
		};
		return input;
	}

	private static IVFGameObjectBuilder CreateCommentSendButtonBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.Button;
		builder.LocalPosition = new VFPosition(0, -270, 0);
		builder.Texture = JudgeCommentSendTexture.JudgeCommentConfirmButtonOff;
		builder.Disabled = Color.white;
		// Shows "on" only when plan, type and body are all set, the same three conditions that
		// IsEnabled uses.
		builder.UpdateTexture += () =>
		{
			if (SendJudgeComment.Plan == null)
			{
				return JudgeCommentSendTexture.JudgeCommentConfirmButtonOff;
			}
			else if (SendJudgeComment.Type == null)
			{
				return JudgeCommentSendTexture.JudgeCommentConfirmButtonOff;
			}
			else if (SendJudgeComment.Body == null)
			{
				return JudgeCommentSendTexture.JudgeCommentConfirmButtonOff;
			}

			return JudgeCommentSendTexture.JudgeCommentConfirmButtonOn;
		};

		builder.IsEnabled += () =>
		{
			if (SendJudgeComment.Plan.HasValue && SendJudgeComment.Type.HasValue && SendJudgeComment.Body != null)
			{
				return true;
			}

			return false;
		};
		builder.OnClick = () =>
		{
			// The comment is stored in the session before this popup closes and the confirmation
			// request runs, and the confirmation popup opens only from the request's callback.
			// The banned-word list is still loading, so the tap is ignored until it is ready. A
			// comment that fails validation shows its first error, and the popup stays open.
			if (NgWordList == null)
			{
				return;
			}
			// Only the first error is shown, even when several banned words match.
			List<string> errorList = ValidateJobInfo(SendJudgeComment.Body.Message);
			if (errorList.Count > 0)
			{
				PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(errorList[0]));
				return;
			}
			// The session must hold the comment before the request runs.
			SessionManager.CommentSend.Comment = SendJudgeComment;
			IsDestroy = true;

			// The confirmation popup opens only from the request's callback, after this popup has
			// been flagged to close.
			var dao = new JudgeCommentConfirmDao((result) =>
			{
				JudgeCommentConfirmPopUpBuildHelper.Create(result);
			});

			dao.Execute();
		};

		return builder;
	}

	private static System.Collections.IEnumerator LoadNgWordText()
	{
		var ng_word_filepath = System.IO.Path.Combine(Application.streamingAssetsPath, "ng_word.txt");
		csvReader = new CSVReader();
		// Waits for the nested reader coroutine, so GetCSVData is called only after the file has
		// been read.
		yield return VFSceneManager.SceneController.StartCoroutine(csvReader.NGWordLoad(ng_word_filepath, SYS_CHAR_SET));
		NgWordList = csvReader.GetCSVData();
	}

	/// <summary>
	/// Checks the comment in a fixed order, and only the first failing kind of check adds errors. A
	/// 25-character comment gets only the length error, even if it also has special characters.
	/// </summary>
	static List<string> ValidateJobInfo(string comment)
	{
		var errorList = new List<string>();
		// Matches backslash, half-width and full-width spaces, regex metacharacters, and the
		// characters , : ; _ & # ' and ". For example, "a-b" fails because of the hyphen.
		string reg = @"[\\ \　\^\.\$\*\?\|\(\)\[\]\{\}\+\-,:;_\&\#\'\""]";
		if (comment.Length > 24)
		{
			errorList.Add("コメントは24文字以内で\n入力してください");
		}
		else if (System.Text.RegularExpressions.Regex.IsMatch(comment, reg))
		{
			errorList.Add("コメントに特殊な文字が\n含まれています");
		}
		else
		{
			// Each banned word found anywhere in the comment adds its own copy of the error, so
			// two matching words give two entries.
			AotSafe.ForEach(NgWordList, (ng_word) =>
			{
				// IndexOf with a string uses a culture-sensitive comparison, and an empty entry in
				// the list would match every comment.
				if (comment.IndexOf(ng_word) > -1)
				{
					errorList.Add("commentにNGワードが\n含まれています");
				}
			});
		}
		return errorList;
	}
}
