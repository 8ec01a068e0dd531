/*
 * Create runs JudgeStatusDao, and its callback lowers the close flag and builds the popup from the
 * dto. The popup holds a full-screen mask and a background with the logo, the owned card count,
 * the total votes and four rows A to D. Each row has an approach image, its vote count, a forecast
 * image when forecast info exists, and a comment block. The close button raises the static flag
 * that the panel's IsDestroy reads, and the panel is removed on the next check.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 浮気探偵判定のステータスポップアップ。判定カードの枚数、投票数、各案の予想（あるとき）とコメント
/// （種類の背景、本文、年齢と職業）を出し、閉じるボタンで閉じる。
/// </summary>
public static class JudgeStatusPopupBuildHelper
{
	/// <summary>
	/// Shared by every panel this helper builds. Create lowers it before building, so a close from
	/// an earlier popup does not remove the new one at once.
	/// </summary>
	private static bool IsDestroy;

	private enum Depth
	{
		Mask,
		Background,
		Logo,
		VoteCountBase,
		Approach,
		Label,
		Forecast,
		Comment,
		CommentLabel,
		CloseButton,
	}

	public static void Create()
	{
		new JudgeStatusDao(dto => {
			IsDestroy = false;
			CreatePanel(dto).Create();
		}).Execute();
	}

	private static IVFPanelBuilder CreatePanel(JudgeStatusDto dto)
	{
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.StatusPopup;
		panel.Children.Add(new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = ScreenUtil.MaskWidth,
			Height = ScreenUtil.MaskHeight,
		});
		var background = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Texture = JudgeStatusTexture.BgPopup,
		};
		background.Children.Add(new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Logo,
			Texture = dto.LogoImage,
			LocalPosition = new VFPosition(0f, 300f, 0f),
		});
		background.Children.Add(CreateLabelBuilder("JudgeCardCount", StringUtil.FormatNumber(dto.OwnCardCount), 250f));
		background.Children.Add(new VFGameObjectBuilder
		{
			NameAndDepth = Depth.VoteCountBase,
			Texture = JudgeStatusTexture.BgVoteCount,
			LocalPosition = new VFPosition(0f, 150f, 0f),
		});
		var vote = dto.VoteCountInfo;
		background.Children.Add(CreateLabelBuilder("VoteCountAmount", StringUtil.FormatNumber(vote.VoteCountAmount), 200f));
		var approaches = new[] { JudgeStatusTexture.ApproachA, JudgeStatusTexture.ApproachB, JudgeStatusTexture.ApproachC, JudgeStatusTexture.ApproachD };
		var counts = new[] { vote.VoteCountA, vote.VoteCountB, vote.VoteCountC, vote.VoteCountD };
		// Without forecast info this stays null and no forecast images are drawn. Without comment
		// info, comments becomes four nulls, so every row shows the no-comment image.
		var forecasts = dto.ForecastInfo == null ? null : new[] { dto.ForecastInfo.ApproachA, dto.ForecastInfo.ApproachB, dto.ForecastInfo.ApproachC, dto.ForecastInfo.ApproachD };
		var comments = dto.CommentInfo == null ? new JudgeStatusCommentDto[4] : new[] { dto.CommentInfo.CommentA, dto.CommentInfo.CommentB, dto.CommentInfo.CommentC, dto.CommentInfo.CommentD };
		// All arrays here have four entries, matched by index: 0 is A through 3 is D.
		for (int i = 0; i < approaches.Length; i++)
		{
			// Rows fall at y 100, 10, -80 and -170, with each comment 30 below its row.
			float y = 100f - 90f * i;
			background.Children.Add(new VFGameObjectBuilder
			{
				Name = "Approach" + (char)('A' + i),
				Depth = (int)Depth.Approach,
				Texture = approaches[i],
				LocalPosition = new VFPosition(-150f, y, 0f),
			});
			background.Children.Add(CreateLabelBuilder("VoteCount" + (char)('A' + i), StringUtil.FormatNumber(counts[i]), y));
			if (forecasts != null)
			{
				background.Children.Add(new VFGameObjectBuilder
				{
					Name = "Forecast" + (char)('A' + i),
					Depth = (int)Depth.Forecast,
					Texture = forecasts[i],
					LocalPosition = new VFPosition(230f, y, 0f),
				});
			}
			background.Children.Add(CreateCommentBuilder(comments[i], (char)('A' + i), y - 30f));
		}
		background.Children.Add(new VFButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			LocalPosition = new VFPosition(0f, -300f, 0f),
			SE = ResourceSE.SE_02,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = () => IsDestroy = true,
		});
		panel.Children.Add(background);
		panel.IsDestroy += () => IsDestroy;
		return panel;
	}

	private static IVFGameObjectBuilder CreateCommentBuilder(JudgeStatusCommentDto comment, char approach, float y)
	{
		if (comment == null)
		{
			return new VFGameObjectBuilder
			{
				Name = "NoComment" + approach,
				Depth = (int)Depth.Comment,
				Texture = JudgeStatusTexture.NoComment,
				LocalPosition = new VFPosition(60f, y, 0f),
			};
		}
		var background = new VFGameObjectBuilder
		{
			Name = "CommentBackground" + approach,
			Depth = (int)Depth.Comment,
			Sprite = comment.Background,
			Width = 340,
			Height = 60,
			LocalPosition = new VFPosition(60f, y, 0f),
			HasBoxCollider = false,
		};
		background.Children.Add(CreateCommentLabelBuilder("Comment" + approach, comment.Body.Message, 10f));
		// Age and job are joined by the literal suffix and a full-width space.
		background.Children.Add(CreateCommentLabelBuilder("Profile" + approach, comment.Age + "歳　" + comment.Job, -18f));
		return background;
	}

	private static IVFGameObjectBuilder CreateCommentLabelBuilder(string name, string text, float y)
	{
		// The cast holds because CreateLabelBuilder always returns a VFLabelBuilder. The common
		// settings are kept, but the label gets the comment depth and x 0 inside the comment
		// background instead of 60.
		var label = (VFLabelBuilder)CreateLabelBuilder(name, text, y);
		label.Depth = (int)Depth.CommentLabel;
		label.LocalPosition = new VFPosition(0f, y, 0f);
		return label;
	}

	/// <summary>
	/// Common label: 300 by 30, centred, at most two lines, with text shrunk to fit. It sits at x
	/// 60 within its parent.
	/// </summary>
	private static IVFGameObjectBuilder CreateLabelBuilder(string name, string text, float y)
	{
		return new VFLabelBuilder
		{
			Name = name,
			Depth = (int)Depth.Label,
			Message = new VFMessage(text),
			Font = ResourceFont.MainFont,
			FontSize = 18,
			FontColor = Color.black,
			Width = 300,
			Height = 30,
			LocalPosition = new VFPosition(60f, y, 0f),
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 2,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
	}
}
