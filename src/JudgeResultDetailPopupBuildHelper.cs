/*
 * Builds and shows a scrollable detail popup for one judge result. Create stores the judge id in
 * the session, requests the data through a DAO, and in the response callback stores the DTO in a
 * static field and builds the panel tree: a screen mask, then a popup background holding a logo, a
 * close button and a scroll view. The scroll view builder lays out a fixed header, then adds the
 * bonus, icon and comment sections top to bottom by moving the shared static DrawPositionY cursor
 * further negative, and at the end derives TotalScrollHeight from it. The scroll background reads
 * those static values on its first Update to size its sprite and collider, so all layout state is
 * shared static data that each build overwrites.
 */
using UnityEngine;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>ジャッジ結果詳細ポップアップビルダヘルパー</summary>
public static class JudgeResultDetailPopupBuildHelper
{
	/// <summary>左側得票数Label座標</summary>
	private const float LeftVoteCountX = -61f;
	/// <summary>右側得票数Label座標</summary>
	private const float RightVoteCountX = 130f;
	/// <summary>上側得票数Label座標</summary>
	private const float UpperVoteCountY = 2f;
	/// <summary>下側得票数Label座標</summary>
	private const float LowerVoteCountY = -50f;

	/// <summary>スクロールビュー高さ</summary>
	private const int ScrollViewHeight = 633;
	/// <summary>スクロールビュー幅</summary>
	private const int ScrollViewWidth = 450;
	/// <summary>スクロールヘッダ部分の高さ</summary>
	private const int ScrollHeaderHeight = 370;

	/// <summary>
	/// Response data for the current popup, assigned in the DAO callback before CreatePanelBuilder
	/// runs; every builder method that reads judge data reads it from here.
	/// </summary>
	private static JudgeResultDetailDto Dto;
	/// <summary>
	/// Scroll background object, captured when its GameObject is set up and used later by that
	/// builder's Update handler to resize the sprite and move the object.
	/// </summary>
	private static GameObject ScrollBackgroundGameObject;
	/// <summary>
	/// Full content height of the scroll area, set at the end of CreateScrollViewBuilder as the
	/// absolute value of DrawPositionY plus ScrollHeaderHeight; a final cursor of -600 gives 970.
	/// </summary>
	private static int TotalScrollHeight;
	/// <summary>
	/// Y position of the top anchor object (282), recorded by CreateTopObject and used to centre
	/// the scroll background under the content.
	/// </summary>
	private static float TopObjectY;
	/// <summary>
	/// Running vertical layout cursor for the scroll content. It starts at -80 and every section
	/// subtracts its height, so it is always zero or negative while the builders run.
	/// </summary>
	private static float DrawPositionY;

	/// <summary>ビルダ作成メソッド</summary>
	public static void Create(int judgeId)
	{
		// Set before the request because the logo texture name and the ranking web view URL both
		// read DisplayJudgeId when they are built.
		SessionManager.Matching.DisplayJudgeId = judgeId;

		// Nothing is built until the response arrives; the callback first stores the DTO, because
		// every builder below reads Dto while the tree is created.
		var dao = new JudgeResultMapDetailDao((dto) =>
		{
			Dto = dto;
			CreatePanelBuilder().Create();
		});

		dao.Execute();
	}

	/// <summary>パネルビルダ作成メソッド</summary>
	private static IVFPanelBuilder CreatePanelBuilder()
	{
		// Local flag captured by two closures: the panel's IsDestroy delegate reports it, and the
		// close button's action sets it to true.
		var isDestroy = false;

		var panelBuilder = new VFPanelBuilder
		{
			IsDestroy = () => isDestroy,
			NameAndDepth = PanelDepth.JudgeResultPopup
		};

		// マスク
		panelBuilder.Children.Add(CreateCommonMask());

		// ポップアップビルダ
		panelBuilder.Children.Add(CreatePopupBackgroundBuilder(() =>
		{
			// Closing only flips the flag; the panel builder finds out through IsDestroy rather
			// than through a direct destroy call.
			isDestroy = true;
		}));

		return panelBuilder;
	}

	/// <summary>ポップアップビルダ作成メソッド</summary>
	private static IVFGameObjectBuilder CreatePopupBackgroundBuilder(System.Action close)
	{
		// Popup container placed 37 units above the centre; the logo, close button, background and
		// scroll view are added as its children in that order.
		var builder = new VFGameObjectBuilder
		{
			Position = new VFPosition(0, 37, 0),
			Texture = JudgeStatusTexture.BgPopup,
			NameAndDepth = Depth.PopupBackground
		};

		// タイトルビルダー
		builder.Children.Add(CreateLogoBuilder());

		// 閉じるボタンビルダ
		builder.Children.Add(CreateCloseButton(close));

		// ポップアップ背景
		builder.Children.Add(CreatePopupBgBuilder());

		// スクロールビルダ親
		builder.Children.Add(CreateScrollViewParentBuilder());

		// ポップアップアニメーション
		builder.Animation = new PopupAnimation();

		return builder;
	}

	/// <summary>ロゴラベルビルダ作成メソッド</summary>
	private static IVFGameObjectBuilder CreateLogoBuilder()
	{
		// The logo texture name includes the judge id, so id 12 loads
		// "bar_judge_status_result_detail_common_12.png".
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Logo,
			LocalPosition = new VFPosition(0, 317, 0),
			Texture = new DlTexture("bar_judge_status_result_detail_common_" + SessionManager.Matching.DisplayJudgeId + ".png")
		};
		return builder;
	}

	/// <summary>ポップアップ背景ビルダ作成メソッド</summary>
	private static IVFGameObjectBuilder CreatePopupBgBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.PopupBg,
			Texture = MatchingTexture.ResultPopupBg
		};
		return builder;
	}

	/// <summary>スクロール背景ビルダ作成メソッド</summary>
	private static IVFGameObjectBuilder CreateScrollBackgroundBuilder()
	{
		// Captured by both closures: AddSetting fills it from the created GameObject and Update
		// later resizes it, so Update relies on AddSetting having run first.
		BoxCollider bc = null;
		var builder = new VFGameObjectBuilder
		{
			Position = new VFPosition(0, 0, 0),
			Width = 450,
			Height = 100,
			SpriteType = UIBasicSprite.Type.Sliced,
			NameAndDepth = Depth.ScrollBackground
		};

		// 背景初期化
		builder.AddSetting += (gameObject) =>
		{
			ScrollBackgroundGameObject = gameObject;
			bc = ScrollBackgroundGameObject.GetComponent<BoxCollider>();
		};

		// Lets the resize run only once, on the first Update. By then CreateScrollViewBuilder has
		// finished and TotalScrollHeight and DrawPositionY hold their final values.
		bool updateFlag = true;

		// restore dimension
		builder.Update += () =>
		{
			if (updateFlag)
			{
				// The collider grows to the full content height, so drags that start anywhere on
				// the content land on the background.
				bc.size = new Vector3(ScrollViewWidth, TotalScrollHeight, 0);
				var sprite =  ScrollBackgroundGameObject.GetComponent<UISprite>();
				sprite.height = TotalScrollHeight;
				// Centres the background halfway between the top anchor and the last cursor, then
				// shifts it 20 down. With DrawPositionY -600 and TopObjectY 282 the offset is (600
				// - 282) / 2 = 159, so y becomes -179.
				ScrollBackgroundGameObject.transform.localPosition = new Vector3(0, -((Mathf.Abs(DrawPositionY) - Mathf.Abs(TopObjectY)) / 2.0f) - 20);
				updateFlag = false;
			}
		};

		return builder;
	}

	/// <summary>共通マスクを作る</summary>
	private static VFGameObjectBuilder CreateCommonMask()
	{
		// Full-screen sliced mask sized from ScreenUtil, added before the popup so it sits
		// underneath it.
		var builder = new VFGameObjectBuilder
		{
			Sprite = PopUpAtlas.CommonMaskBackground,
			NameAndDepth = Depth.Mask,
			Position = new VFPosition(0, 0, 0),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
			SpriteType = UIBasicSprite.Type.Sliced
		};
		return builder;
	}

	private static VFButtonBuilder CreateCloseButton(System.Action close)
	{
		// Close button placed 389 units below the popup centre; its click runs the action that
		// sets the panel's destroy flag.
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = new VFPosition(0, -389, 0),
			SE = ResourceSE.SE_02,
			OnClick = close
		};
		return builder;
	}

	/// <summary>スクロールビュー親を作る</summary>
	private static IVFGameObjectBuilder CreateScrollViewParentBuilder()
	{
		// Wrapper object that holds the scroll view and shifts it 3 units down inside the popup.
		var 	view = new VFGameObjectBuilder
		{
			LocalPosition = new VFPosition(0, -3, 0),
			NameAndDepth = Depth.ScrollViewParent
		};

		view.Children.Add(CreateScrollViewBuilder());
		return view;
	}

	/// <summary>スクロールビュー下のビルダ</summary>
	private static IVFGameObjectBuilder CreateScrollViewBuilder()
	{
		// The size literals match ScrollViewHeight and ScrollViewWidth. DisableDragIfFits stops
		// dragging when the content fits inside the 633-unit height.
		var view = new VFScrollViewBuilder
		{
			NameAndDepth = PanelDepth.JudgeResultPopupScrollView,
			Height = 633,
			Width = 450,
			DisableDragIfFits = true,
			DragEffect = UIScrollView.DragEffect.Momentum,
			LocalPosition = new VFPosition(-2, -58, 0),
		};

		// The header elements use fixed local positions. Only the sections added after the cursor
		// reset use DrawPositionY.
		view.Children.Add(CreateScrollBackgroundBuilder());
		view.Children.Add(CreateForecastResultLabelBuilder());
		view.Children.Add(CreateResultIconBuilder());
		view.Children.Add(CreateRankingResultButtonBuilder());
		// Apart from returning the builder, this call records TopObjectY, which the scroll
		// background's Update reads later.
		view.Children.Add(CreateTopObject());
		view.Children.Add(CreateVoteRankingBackground());
		view.Children.Add(CreateVoteCountBgBuilder());

		// The cursor is reset on every build, so values left over from an earlier popup do not
		// carry into this layout.
		DrawPositionY = -80;

		// タップマーク（予想していない時は、表示しない)
		if (Dto.ForecastResult != ForecastStatus.NotForecast)
		{
			view.Children.Add(CreateTapIconCaption());
		}

		// 早押し特典
		if (Dto.EarlyClearBonusFileList != null && Dto.EarlyClearBonusFileList.Count > 0)
		{
			// Each bonus section places its caption bar at the cursor. DrawIconList then moves the
			// cursor 73 down and adds 140 for each extra row, and the section subtracts 120 more.
			// With 5 icons: -80 becomes -153 for the first row, -293 for the second row, and -413
			// after the section.
			view.Children.Add(CreateEarlyClearBonusFileCaption(new VFPosition(0, DrawPositionY, 0)));
			DrawIconList(view, Dto.EarlyClearBonusFileList);
			DrawPositionY -= 120;
		}

		// 投票特典
		if (Dto.VoteBonusFileList != null && Dto.VoteBonusFileList.Count > 0)
		{
			view.Children.Add(CreateVoteBonusFileCaption(new VFPosition(0, DrawPositionY, 0)));
			DrawIconList(view, Dto.VoteBonusFileList);
			DrawPositionY -= 120;
		}

		//  全問正解特典
		if (Dto.ForecastBonusFileList != null && Dto.ForecastBonusFileList.Count > 0)
		{
			view.Children.Add(CreateForecastRewardCaption(new VFPosition(0, DrawPositionY, 0)));
			DrawIconList(view, Dto.ForecastBonusFileList);
			DrawPositionY -= 120;
		}

		// ランキング特典
		if (Dto.RankingBonusFileList != null && Dto.RankingBonusFileList.Count > 0)
		{
			view.Children.Add(CreateRankRewardCaption(new VFPosition(0, DrawPositionY, 0)));
			DrawIconList(view, Dto.RankingBonusFileList);
			DrawPositionY -= 120;
		}

		// コメント
		view.Children.Add(CreateCommentCaption(new VFPosition(0, DrawPositionY, 0)));
		// A null CommentList shows the no-comment placeholder. A list whose four entries are all
		// null shows only the caption and leaves the cursor unchanged.
		if (Dto.CommentList != null)
		{
			// コメントA
			if (Dto.CommentList.CommentA != null)
			{
				// Each comment puts its approach bar 50 below the cursor and its frame 110 below
				// it, then moves the cursor 145 down. Four comments therefore take 580 units.
				view.Children.Add(CreateApproachBarBuilder(JudgeStatusTexture.ApproachA, DrawPositionY));
				view.Children.Add(CreateCommentBgBuilder(Dto.CommentList.CommentA, DrawPositionY));
				DrawPositionY -= 145;
			}

			// コメントB
			if (Dto.CommentList.CommentB != null)
			{
				view.Children.Add(CreateApproachBarBuilder(JudgeStatusTexture.ApproachB, DrawPositionY));
				view.Children.Add(CreateCommentBgBuilder(Dto.CommentList.CommentB, DrawPositionY));
				DrawPositionY -= 145;
			}

			// コメントC
			if (Dto.CommentList.CommentC != null)
			{
				view.Children.Add(CreateApproachBarBuilder(JudgeStatusTexture.ApproachC, DrawPositionY));
				view.Children.Add(CreateCommentBgBuilder(Dto.CommentList.CommentC, DrawPositionY));
				DrawPositionY -= 145;
			}

			// コメントD
			if (Dto.CommentList.CommentD != null)
			{
				view.Children.Add(CreateApproachBarBuilder(JudgeStatusTexture.ApproachD, DrawPositionY));
				view.Children.Add(CreateCommentBgBuilder(Dto.CommentList.CommentD, DrawPositionY));
				DrawPositionY -= 145;
			}
		}
		else
		{
			// The placeholder's y is the cursor minus RightVoteCountX, which is 130, so a cursor
			// of -80 places it at -210; the cursor then moves 200 down.
			view.Children.Add(CreateNoCommentBuilder(new VFPosition(0, DrawPositionY - RightVoteCountX, 0)));
			DrawPositionY -= 200;
		}

		// Example: one 5-icon section and two comments end at -413 - 290 = -703, so the total
		// height is 703 + 370 = 1073.
		TotalScrollHeight = Mathf.Abs((int)DrawPositionY) + ScrollHeaderHeight;

		return view;
	}

	/// <summary>位置用のTopオブジェクト</summary>
	private static VFGameObjectBuilder CreateTopObject()
	{
		var top = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.TopObject,
			LocalPosition = new VFPosition(0, 282, 0)
		};

		// Copies the fixed Y set just above so the scroll background can measure the content from
		// this anchor.
		TopObjectY = top.LocalPosition.Y;

		return top;
	}

	/// <summary>タップマークのビルダ</summary>
	private static VFGameObjectBuilder CreateTapIconCaption()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.TapIconCaption,
			LocalPosition = new VFPosition(-103, 142, 0),
			Texture = MatchingTexture.TapIcon
		};
		return builder;
	}

	/// <summary>結果アイコンデータ</summary>
	private static IVFGameObjectBuilder CreateResultIconBuilder()
	{
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.RankIcon,
			LocalPosition = new VFPosition(-108, 215, 0),
			SE = ResourceSE.SE_01
		};

		// Only Miss and Perfect get a click handler. NotForecast and any other status show the
		// not-forecast texture with the button disabled, and the disabled colour is white.
		switch (Dto.ForecastResult)
		{
			// NotForecast
			case ForecastStatus.NotForecast:
			{
				builder.Disabled = Color.white;
				builder.IsEnabled += () => false;
				builder.Texture = MatchingTexture.NotForecastIcon;
			}
			break;
			// ずれちゃった
			case ForecastStatus.Miss:
			{
				builder.Texture = MatchingTexture.ForecastMissIcon;
				// A click fetches the forecast result with a new DAO and opens the forecast result
				// popup once the response arrives; the Perfect case does the same.
				builder.OnClick += () =>
				{
					var dao = new JudgeForecastResultDao((dto) =>
					{
						ForecastResultPopupBuildHelper.Create(dto);
					});
					dao.Execute();
				};
			}
			break;
			//! 完璧です！
			case ForecastStatus.Perfect:
			{
				builder.Texture = MatchingTexture.ForecastPerfectIcon;
				builder.OnClick += () =>
				{
					var dao = new JudgeForecastResultDao((dto) =>
					{
						ForecastResultPopupBuildHelper.Create(dto);
					});
					dao.Execute();
				};
			}
			break;
			// NotForecast
			default:
			{
				builder.Disabled = Color.white;
				builder.IsEnabled += () => false;
				builder.Texture = MatchingTexture.NotForecastIcon;
			}
			break;
		}

		return builder;
	}

	/// <summary>予想結果ビルダ作成メソッド</summary>
	private static VFLabelBuilder CreateForecastResultLabelBuilder()
	{
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.ForecastResultLabel,
			Message = Message.ForecastResult,
			FontSize = 16,
			Height = 16,
			Width = 178,
			LocalPosition = new VFPosition(-112, 288, 0),
			Alignment = NGUIText.Alignment.Center,
			Effect = UILabel.Effect.Shadow,
			EffectColor = StringUtil.HexToColor("#FC8E8E")
		};

		builder.AddSetting += (gameObject) =>
		{
			var label = gameObject.GetComponent<UILabel>();
			// The shadow distance is set on the UILabel component after the GameObject exists.
			label.effectDistance = new Vector2(1.5f, 1.5f);
		};

		return builder;
	}

	/// <summary>ランキング結果ボタンビルダ作成メソッド</summary>
	private static VFButtonBuilder CreateRankingResultButtonBuilder()
	{
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.RankDetailButton
		};

		builder.AddSetting += (gameObject) =>
		{
			// Gives the button a scale-up effect while pressed, the same setup the file icons use.
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};

		builder.LocalPosition = new VFPosition(88, 186, 0);

		builder.Texture = MatchingTexture.RankingResultButton;
		builder.SE = ResourceSE.SE_01;
		builder.OnClick += () =>
		{
			// Opens a web view at the flick banner URL with an extra tf parameter. Its value is
			// "judge_result_announcement_" plus the judge id, passed through VFEncryptUtil.Encode.
			var builder2 = new WebViewBuilder(1)
			{
				Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("judge_result_announcement_" + SessionManager.Matching.DisplayJudgeId)
			};

			builder2.Create();
		};

		return builder;
	}

	/// <summary>得票数ランキング背景ビルダー</summary>
	private static VFGameObjectBuilder CreateVoteRankingBackground()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.VoteRankingBackground,
			LocalPosition = new VFPosition(79, 248, 0),
			Texture = MatchingTexture.RankingFrame
		};

		builder.Children.Add(CreateRankingLabel());

		return builder;
	}

	/// <summary>ランキングラベルビルダ</summary>
	private static VFLabelBuilder CreateRankingLabel()
	{
		// A rank of 0 shows "--" instead of a number; any other value is shown as it is.
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.RankingLabel,
			Message = (Dto.Rank == 0) ? new VFMessage("--") : new VFMessage(Dto.Rank.ToString()),
			FontSize = 28,
			Height = 36,
			Width = 178,
			FontColor = Color.black,
			LocalPosition = new VFPosition(-16, -17, 0),
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ClampContent
		};

		return builder;
	}

	/// <summary>得票数背景ビルダー</summary>
	private static IVFGameObjectBuilder CreateVoteCountBgBuilder()
	{
		var builder = new VFGameObjectBuilder
		{
			LocalPosition = new VFPosition(2, 43, 0),
			NameAndDepth = Depth.VoteCountBg,
			Texture = JudgeStatusTexture.BgVoteCount
		};

		builder.Children.Add(CreateVoteCountAmountLabelBuilder());
		builder.Children.Add(CreateVoteCountALabelBuilder());
		builder.Children.Add(CreateVoteCountBLabelBuilder());
		builder.Children.Add(CreateVoteCountCLabelBuilder());
		builder.Children.Add(CreateVoteCountDLabelBuilder());

		return builder;
	}

	/// <summary>総得票数ビルダ</summary>
	private static IVFGameObjectBuilder CreateVoteCountAmountLabelBuilder()
	{
		// The "[b]" prefix is NGUI markup that shows the total vote count in bold.
		var builder = new VFLabelBuilder
		{
			LocalPosition = new VFPosition(73, 56, 0),
			NameAndDepth = Depth.VoteCountLabel,
			Message = new VFMessage("[b]" + Dto.VoteCount.VoteCountAmount),
			FontSize = 28,
			Height = 28,
			Width = 80,
			FontColor = SiteSettings.SiteColorMain,
			Alignment = NGUIText.Alignment.Right
		};
		return builder;
	}

	/// <summary>Aの得票数ビルダ</summary>
	private static IVFGameObjectBuilder CreateVoteCountALabelBuilder()
	{
		// The four vote labels form a 2x2 grid from the shared constants: A at left top, B at
		// right top, C at left bottom, D at right bottom.
		var builder = new VFLabelBuilder
		{
			LocalPosition = new VFPosition(LeftVoteCountX, UpperVoteCountY, 0),
			NameAndDepth = Depth.VoteCountLabel,
			Message = new VFMessage(Dto.VoteCount.VoteCountA.ToString()),
			FontSize = 20,
			Height = 20,
			Width = 70,
			Alignment = NGUIText.Alignment.Right
		};
		return builder;
	}

	/// <summary>Bの得票数ビルダ</summary>
	private static IVFGameObjectBuilder CreateVoteCountBLabelBuilder()
	{
		var builder = new VFLabelBuilder
		{
			LocalPosition = new VFPosition(RightVoteCountX, UpperVoteCountY, 0),
			NameAndDepth = Depth.VoteCountLabel,
			Message = new VFMessage(Dto.VoteCount.VoteCountB.ToString()),
			FontSize = 20,
			Height = 20,
			Width = 70,
			Alignment = NGUIText.Alignment.Right
		};
		return builder;
	}

	/// <summary>Cの得票数ビルダ</summary>
	private static IVFGameObjectBuilder CreateVoteCountCLabelBuilder()
	{
		var builder = new VFLabelBuilder
		{
			LocalPosition = new VFPosition(LeftVoteCountX, LowerVoteCountY, 0),
			NameAndDepth = Depth.VoteCountLabel,
			Message = new VFMessage(Dto.VoteCount.VoteCountC.ToString()),
			FontSize = 20,
			Height = 20,
			Width = 70,
			Alignment = NGUIText.Alignment.Right
		};
		return builder;
	}

	/// <summary>Dの得票数ビルダ</summary>
	private static IVFGameObjectBuilder CreateVoteCountDLabelBuilder()
	{
		var builder = new VFLabelBuilder
		{
			LocalPosition = new VFPosition(RightVoteCountX, LowerVoteCountY, 0),
			NameAndDepth = Depth.VoteCountLabel,
			Message = new VFMessage(Dto.VoteCount.VoteCountD.ToString()),
			FontSize = 20,
			Height = 20,
			Width = 70,
			Alignment = NGUIText.Alignment.Right
		};
		return builder;
	}

	/// <summary>アイコンリスト描画メソッド</summary>
	private static void DrawIconList(VFScrollViewBuilder builder, IList<OtokoFileDto> otokoFileDtolist)
	{
		// Places icons in rows of four, using the fixed x positions for each column, and moves the
		// shared cursor down as rows fill.
		int index = 0;
		float[] buttonPositionList = { -161, -52, 57, 166 };
		int icon_margin = 140;

		// The first row sits 73 below the caption that the caller placed at the current cursor.
		DrawPositionY -= 73;
		index = 0;
		foreach (var fileDto in otokoFileDtolist)
		{
			builder.Children.Add(CreateOtokoFileIcon(new VFPosition(buttonPositionList[index], DrawPositionY, 0), fileDto));
			index++;

			// After the fourth icon of a row the column index wraps to 0 and the cursor moves one
			// 140-unit row down.
			if (index >= 4)
			{
				index = 0;
				DrawPositionY -= icon_margin;
			}
		}

		// 4の倍数個の場合は、1行分多めに下げているので、リカバリー
		if (otokoFileDtolist.Count % 4 == 0)
		{
			// If the count is a multiple of four, the loop already moved down after the last full
			// row, so one row is added back. With 8 icons the cursor goes -73, -213, -353 and
			// returns to -213, the last row. An empty list also takes this branch, but the callers
			// only pass non-empty lists.
			DrawPositionY += icon_margin;
		}
	}

	/// <summary>早押し特典表示を作る</summary>
	private static VFGameObjectBuilder CreateEarlyClearBonusFileCaption(VFPosition position)
	{
		var earlyBonusCaption = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.EarlyClearRewardCaption,
			LocalPosition = position,
			Texture = MatchingTexture.EarlyBonusBar,
			HasBoxCollider = false
		};

		return earlyBonusCaption;
	}

	/// <summary>おとこファイルアイコン作成メソッド</summary>
	private static VFButtonBuilder CreateOtokoFileIcon(VFPosition position, OtokoFileDto dto)
	{
		// Builds a 106x106 thumbnail button. The voice and story badges, rarity stars and number
		// label are added as children.
		var builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.OtokoFileIcon,
			LocalPosition = position,
			Texture = dto.OtokoFileThumbnail,
			Width = 106,
			Height = 106,
			SE = ResourceSE.SE_01
		};

		builder.AddSetting += (gameObject) =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};

		// ボイスアイコン
		if (!string.IsNullOrEmpty(dto.VoiceFileName))
		{
			// The voice badge appears only when VoiceFileName is non-empty, and the story badge
			// only when StoryId is positive.
			builder.Children.Add(CreateOtokoFileVoiceIcon());
		}

		// ストーリーアイコン
		if (dto.StoryId > 0)
		{
			builder.Children.Add(CreateOtokoFileStoryIcon());
		}

		// レアリティラベルアイコン
		builder.Children.Add(CreateOtokoFileRarityLabel(dto.Rarity));

		// NoLabelアイコン
		builder.Children.Add(CreateOtokoFileNoLabel(dto.FileNumber));

		// クリック時
		builder.OnClick += () =>
		{
			// ゲット済みなら詳細、未ゲットなら未獲得ポップアップ
			if (dto.IsGained == true)
			{
				// Owned files open the detail popup; files not yet owned open the not-obtained
				// popup with the same DTO.
				OtokoFilePopupBuildHelper.Create(dto);
			}
			else
			{
				EventStorymapUnGainOtokoFilePopup.Create(dto);
			}
		};

		return builder;
	}

	/// <summary>ボイスアイコンを作る</summary>
	private static VFGameObjectBuilder CreateOtokoFileVoiceIcon()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.VoiceIcon,
			// 枠内に収める
			LocalPosition = new VFPosition(12, -37, 0),
			Texture = EventStorymapDetailTexture.VoiceIcon,
			HasBoxCollider = false
		};

		return builder;
	}

	/// <summary>ストーリーアイコンを作る</summary>
	private static VFGameObjectBuilder CreateOtokoFileStoryIcon()
	{
		var builder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.StoryIcon,
			//! 枠内に収める
			LocalPosition = new VFPosition(37, -37, 0),
			Texture = EventStorymapDetailTexture.StoryIcon,
			HasBoxCollider = false
		};

		return builder;
	}

	/// <summary>おとこファイルアイコンラベルビルダ</summary>
	private static VFLabelBuilder CreateOtokoFileRarityLabel(int rarityCount)
	{
		var sb = new System.Text.StringBuilder();
		// Adds one star per rarity point, so 3 gives "★★★". A count of zero or less gives an empty
		// label.
		for (int i = 0; i < rarityCount; i++)
		{
			sb.Append("★");
		}

		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.StoryIcon,
			Message = new VFMessage(sb.ToString()),
			FontSize = 16,
			Height = 20,
			Width = 100,
			FontColor = StringUtil.HexToColor("#d4870a"),
			LocalPosition = new VFPosition(-1, -71, 0),
			Alignment = NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ClampContent
		};

		return builder;
	}

	/// <summary>おとこファイル番号ラベルを作る</summary>
	private static VFLabelBuilder CreateOtokoFileNoLabel(int fileNo)
	{
		// The number is zero-padded to three digits: 7 shows "No.007" and 1234 shows "No.1234".
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.StoryIcon,
			Message = new VFMessage("No." + fileNo.ToString("000")),
			FontSize = 14,
			Height = 20,
			Width = 100,
			FontColor = Color.black,
			LocalPosition = new VFPosition(-3, -57, 0),
			Alignment = NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ClampContent
		};

		return builder;
	}

	/// <summary>投票特典表示を作る</summary>
	private static VFGameObjectBuilder CreateVoteBonusFileCaption(VFPosition position)
	{
		var voteBonusCaption = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.EarlyClearRewardCaption,
			LocalPosition = position,
			Texture = MatchingTexture.VoteBonusBar
		};

		return voteBonusCaption;
	}

	/// <summary>全問正解表示を作る</summary>
	private static VFGameObjectBuilder CreateForecastRewardCaption(VFPosition position)
	{
		var bonusCaption = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.AllClearRewardCaption,
			LocalPosition = position,
			Texture = MatchingTexture.ForecastBonusBar
		};

		return bonusCaption;
	}

	/// <summary>ランキング表示を作る</summary>
	private static VFGameObjectBuilder CreateRankRewardCaption(VFPosition position)
	{
		var caption = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.RankRewardCaption,
			LocalPosition = position,
			Texture = MatchingTexture.RankingBonusBar
		};

		return caption;
	}

	/// <summary>コメントビルダ</summary>
	private static VFGameObjectBuilder CreateCommentCaption(VFPosition position)
	{
		var commentCaptionBuilder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.CommentCaption,
			LocalPosition = position,
			Texture = MatchingTexture.CommentBar
		};

		return commentCaptionBuilder;
	}

	/// <summary>コメントが無い場合ビルダ作成メソッド</summary>
	private static IVFGameObjectBuilder CreateNoCommentBuilder(VFPosition position)
	{
		var builder = new VFGameObjectBuilder
		{
			LocalPosition = position,
			NameAndDepth = Depth.CommentBg,
			Texture = JudgeStatusTexture.NoComment,
			HasBoxCollider = false,
		};

		// コメントラベルビルダ
		builder.Children.Add(CreateNoCommentLabelBuilder());
		return builder;
	}

	/// <summary>コメントがない場合はラベルを表示</summary>
	private static IVFGameObjectBuilder CreateNoCommentLabelBuilder()
	{
		var builder = new VFLabelBuilder
		{
			LocalPosition = new VFPosition(53, 15, 0),
			NameAndDepth = Depth.CommentLabel,
			Message = Message.NoComment,
			FontSize = 20,
			Height = 40,
			Width = 200,
			Alignment = NGUIText.Alignment.Center,
			Effect = UILabel.Effect.Shadow,
			EffectColor = new Color(0f, 0f, 0f, 0.2f)
		};

		builder.AddSetting += (gameObject) =>
		{
			var label = gameObject.GetComponent<UILabel>();
			label.effectDistance = new Vector2(2f, 2f);
		};

		return builder;
	}

	/// <summary>近似値バーの作成メソッド</summary>
	private static IVFGameObjectBuilder CreateApproachBarBuilder(IVFTexture texture, float posY)
	{
		// The bar sits 50 below the comment's cursor position and is 13 units left of centre.
		var builder = new VFGameObjectBuilder
		{
			LocalPosition = new VFPosition(-13, posY - 50, 0),
			NameAndDepth = Depth.ApproachBar,
			Texture = texture,
			Width = 350,
			Height = 28
		};

		return builder;
	}

	/// <summary>コメント背景ビルダ</summary>
	private static IVFGameObjectBuilder CreateCommentBgBuilder(JudgeStatusCommentDto comment, float posY)
	{
		// The comment frame sits 110 below the cursor and uses the sprite that comes with the
		// comment data; its body and profile labels are added as children.
		var bgBuilder = new VFGameObjectBuilder
		{
			LocalPosition = new VFPosition(-5, posY - 110, 0),
			NameAndDepth = Depth.CommentFrame,
			Sprite = comment.Background,
			Width = 340,
			Height = 100
		};

		// コメントラベルビルダ
		bgBuilder.Children.Add(CreateCommentBodyLabelBuilder(comment.Body));

		// プロフィールビルダ
		bgBuilder.Children.Add(CreateProfileLabelBuilder(comment.Age, comment.Job));

		return bgBuilder;
	}

	/// <summary>コメント内容ラベルビルダ</summary>
	private static IVFGameObjectBuilder CreateCommentBodyLabelBuilder(IVFMessage body)
	{
		var builder = new VFLabelBuilder
		{
			LocalPosition = new VFPosition(67, 7, 0),
			NameAndDepth = Depth.CommentLabel,
			Message = body,
			FontSize = 15,
			Height = 30,
			Width = 180,
			Alignment = NGUIText.Alignment.Left
		};
		return builder;
	}

	/// <summary>プロフィールを作成</summary>
	private static IVFGameObjectBuilder CreateProfileLabelBuilder(int age, string job)
	{
		var builder = new VFLabelBuilder
		{
			LocalPosition = new VFPosition(62, -25, 0),
			NameAndDepth = Depth.ProfileLabel,
			Message = new VFMessage(age + "歳　" + job),
			FontSize = 12,
			Height = 12,
			Width = 200,
			FontColor = Color.white,
			Alignment = NGUIText.Alignment.Right
		};
		return builder;
	}

	/// <summary>UI上の表示順定義用の列挙型</summary>
	private enum Depth
	{
		// ポップアップのマスク
		Mask = 0,
		// ポップアップの背景
		PopupBackground,
		// ポップアップスクロールビューを包むためのゲームオブジェクト
		ScrollViewParent,
		// スクロールビューをスクロールさせるためのTopオブジェクト
		TopObject,
		// ポップアズ背景
		PopupBg,
		// タイトルラベル
		Logo,
		// スクロール背景
		ScrollBackground,
		// 得票数ランキング背景
		VoteRankingBackground,
		// ランキング詳細ボタン
		RankDetailButton,
		// ランキングラベル
		RankingLabel,
		// 予想結果ラベル
		ForecastResultLabel,
		// タップマークアイコン
		TapIconCaption,
		// 結果アイコン
		RankIcon,
		// 得票数背景
		VoteCountBg,
		// 得票数ラベル
		VoteCountLabel,
		// 閉じるボタン
		CloseButton,
		// おとこファイルアイコン
		OtokoFileIcon,
		// ボイスマーク
		VoiceIcon,
		// ストーリー
		StoryIcon,
		// 早押し特典表示
		EarlyClearRewardCaption,
		// 全問正解特典
		AllClearRewardCaption,
		// ランキング表示
		RankRewardCaption,
		// コメント
		CommentCaption,
		// コメント背景
		CommentBg,
		// コメントフレーム
		CommentFrame,
		// コメントラベル
		CommentLabel,
		// 近似値バー
		ApproachBar,
		// プロフィールラベル
		ProfileLabel
	}
}
