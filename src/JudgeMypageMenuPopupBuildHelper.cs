/*
 * Shows the judge my-page menu as a masked popup. Create stores the matching flag in a static
 * field and then builds the panel, so every builder reads the value of the current call. The
 * background carries the close button, a decorative image and the comment, ranking, optional
 * matching and info buttons. When matching is open, the other buttons shift to make room for it.
 * The close button runs a closure that clears isExist, and the panel's IsDestroy then reports
 * true.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class JudgeMypageMenuPopupBuildHelper
{
	private enum Depth
	{
		Mask,
		Background,
		CommentButton,
		RankingButton,
		MatchingButton,
		JudgeInfo,
		Charm,
		CloseButton,
	}

	/// <summary>
	/// Overwritten on each Create, before any builder reads it.
	/// </summary>
	private static bool IsMatchingOpen;

	public static void Create(bool isMatchingOpen)
	{
		IsMatchingOpen = isMatchingOpen;
		CreatePanel().Create(null);
	}

	private static IVFGameObjectBuilder CreatePanel()
	{
		// Starts true; after the close action sets it false, IsDestroy returns true.
		bool isExist = true;
		Action action = delegate
		{
			isExist = false;
		};
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.PopupMask,
			Children = 
			{
				CreateMaskBuilder(),
				CreateBackgroundBuilder(action)
			}
		};
		vFPanelBuilder.IsDestroy += () => !isExist;
		return vFPanelBuilder;
	}

	private static VFGameObjectBuilder CreateMaskBuilder()
	{
		// Mask sized to ScreenUtil's mask dimensions and sliced so the sprite stretches over that
		// area.
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
			SpriteType = UIBasicSprite.Type.Sliced
		};
	}

	private static VFGameObjectBuilder CreateBackgroundBuilder(Action close)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Background;
		vFGameObjectBuilder.Texture = JudgeMypageTexture.MenuBase;
		vFGameObjectBuilder.Animation = new PopupAnimation();
		vFGameObjectBuilder.Position = new VFPosition(0f, 25f, 0f);
		vFGameObjectBuilder.Children.Add(CreateCloseButton(close));
		vFGameObjectBuilder.Children.Add(CreateCharmKnigtRightBuilder());
		vFGameObjectBuilder.Children.Add(CreateCommentButtonBuilder());
		vFGameObjectBuilder.Children.Add(CreateRankingButtonBuilder());
		// Only the matching button is conditional; all other children are always added.
		if (IsMatchingOpen)
		{
			vFGameObjectBuilder.Children.Add(CreateMatchingButtonBuilder());
		}
		vFGameObjectBuilder.Children.Add(CreateJudgeInfoButtonBuilder());
		return vFGameObjectBuilder;
	}

	private static VFButtonBuilder CreateCommentButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder
		{
			NameAndDepth = Depth.CommentButton,
			Texture = JudgeMypageTexture.CommentButton
		};
		// With matching open the buttons use Position at y 140, 62, -15 (matching) and -93;
		// without it they use LocalPosition at y 96, -1 and -102.
		if (IsMatchingOpen)
		{
			vFButtonBuilder.Position = new VFPosition(2f, 140f, 0f);
		}
		else
		{
			vFButtonBuilder.LocalPosition = new VFPosition(2f, 96f, 0f);
		}
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.OnClick += delegate
		{
			Scene.JudgeCommentSend.Move();
		};
		return vFButtonBuilder;
	}

	private static VFButtonBuilder CreateRankingButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder
		{
			NameAndDepth = Depth.RankingButton,
			Texture = JudgeMypageTexture.RankingButton
		};
		if (IsMatchingOpen)
		{
			vFButtonBuilder.Position = new VFPosition(2f, 62f, 0f);
		}
		else
		{
			vFButtonBuilder.LocalPosition = new VFPosition(2f, -1f, 0f);
		}
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.OnClick += delegate
		{
			Scene.VoteRanking.Move();
		};
		return vFButtonBuilder;
	}

	private static VFButtonBuilder CreateMatchingButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.MatchingButton;
		vFButtonBuilder.Texture = JudgeMypageTexture.MatchingButton;
		vFButtonBuilder.Position = new VFPosition(2f, -15f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.OnClick += delegate
		{
			Scene.Matching.Move();
		};
		return vFButtonBuilder;
	}

	private static VFButtonBuilder CreateJudgeInfoButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder
		{
			NameAndDepth = Depth.JudgeInfo,
			Texture = JudgeMypageTexture.JudgeInfoButton
		};
		if (IsMatchingOpen)
		{
			vFButtonBuilder.Position = new VFPosition(2f, -93f, 0f);
		}
		else
		{
			vFButtonBuilder.LocalPosition = new VFPosition(2f, -102f, 0f);
		}
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.OnClick += delegate
		{
			// Opens the same news popup type that can also appear in the my-page popup chain.
			new JudgeNewsPopup().Create();
		};
		return vFButtonBuilder;
	}

	private static IVFGameObjectBuilder CreateCloseButton(Action action)
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.CloseButton;
		vFButtonBuilder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
		vFButtonBuilder.LocalPosition = new VFPosition(0f, -279f, 0f);
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		// Only the close button uses SE_02; every other button here uses SE_01.
		vFButtonBuilder.SE = ResourceSE.SE_02;
		// The close action from CreatePanel, which marks the panel for destruction.
		vFButtonBuilder.OnClick += action;
		return vFButtonBuilder;
	}

	private static VFGameObjectBuilder CreateCharmKnigtRightBuilder()
	{
		// The constructor callback sets a top pivot, so the local position places the image's top
		// edge.
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(delegate(GameObject gameObject)
		{
			gameObject.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Top;
		});
		vFGameObjectBuilder.NameAndDepth = Depth.Charm;
		vFGameObjectBuilder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight;
		vFGameObjectBuilder.LocalPosition = new VFPosition(141f, 211f, 0f);
		vFGameObjectBuilder.Animation = new CharmRightAnimation();
		return vFGameObjectBuilder;
	}
}
