/*
 * Builds a popup listing grade rows, each a frame with the grade text and its vote count, stacked
 * 60 units apart in a scroll view. Create copies MyGradeIndex into a static field before building,
 * since CreateScrollViewBuilder reads it to choose between two layouts. The panel holds a mask and
 * a background, and the close button alone sets the flag that the panel's IsDestroy predicate
 * returns. The whole builder tree is assembled first and then instantiated with Create(null).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class GradeListPopupBuildHelper
{
	private enum Depth
	{
		Mask = 0,
		Background = 1,
		ScrollViewParent = 2,
		PopupBase = 3,
		Header = 4,
		Tranparent = 5,
		GradeFrame = 6,
		GradeLabel = 7,
		VoteCountLabel = 8,
		CloseButton = 9
	}

	/// <summary>
	/// The Y at which the row at MyGradeIndex is placed in the first layout; the code writes it as
	/// the literal 220.
	/// </summary>
	private const float MyGradePositionY = 220f;

	/// <summary>
	/// Row pitch, written as the literal 60 in both layouts.
	/// </summary>
	private const float SpaceY = 60f;

	/// <summary>
	/// Static, so it holds the index from the latest Create call; it must be assigned before
	/// CreatePanelBuilder runs.
	/// </summary>
	private static int MyGradeIndex;

	public static void Create(GradeListDto gradeList)
	{
		MyGradeIndex = gradeList.MyGradeIndex;
		IVFGameObjectBuilder builder = CreatePanelBuilder(gradeList.GradeList);
		builder.Create(null);
	}

	private static IVFGameObjectBuilder CreatePanelBuilder(IList<GradeDto> gradeList)
	{
		bool isDestroy = false;
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder();
		vFPanelBuilder.NameAndDepth = PanelDepth.StatusPopup;
		vFPanelBuilder.Children.Add(CreateMaskBuilder());
		vFPanelBuilder.Children.Add(CreateBackgroundBuilder(gradeList, delegate
		{
			isDestroy = true;
		}));
		vFPanelBuilder.IsDestroy += () => isDestroy;
		return vFPanelBuilder;
	}

	private static IVFGameObjectBuilder CreateMaskBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = StoryMapDoubtEndExplainAtlas.Mask,
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth
		};
	}

	private static IVFGameObjectBuilder CreateBackgroundBuilder(IList<GradeDto> gradeList, Action close)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Background;
		vFGameObjectBuilder.Sprite = PopUpAtlas.BgPopupLarge;
		vFGameObjectBuilder.LocalPosition = new VFPosition(0f, 11f, 0f);
		vFGameObjectBuilder.Animation = new PopupAnimation();
		vFGameObjectBuilder.Children.Add(CreateCloseButtonBuilder(close));
		vFGameObjectBuilder.Children.Add(CreateScrollViewParentBuilder(gradeList));
		vFGameObjectBuilder.Children.Add(CreatePopupBaseBuilder());
		vFGameObjectBuilder.Children.Add(CreateHeaderBuilder());
		return vFGameObjectBuilder;
	}

	private static IVFGameObjectBuilder CreatePopupBaseBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.PopupBase,
			Texture = MatchingTexture.GradeListPopup,
		};
	}

	private static IVFGameObjectBuilder CreateScrollViewParentBuilder(IList<GradeDto> gradeList)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.LocalPosition = new VFPosition(0f, -62f, 0f);
		vFGameObjectBuilder.NameAndDepth = Depth.ScrollViewParent;
		vFGameObjectBuilder.Children.Add(CreateScrollViewBuilder(gradeList));
		return vFGameObjectBuilder;
	}

	private static IVFGameObjectBuilder CreateScrollViewBuilder(IList<GradeDto> gradeList)
	{
		VFScrollViewBuilder vFScrollViewBuilder = new VFScrollViewBuilder();
		vFScrollViewBuilder.NameAndDepth = PanelDepth.StatusPopupScrollView;
		vFScrollViewBuilder.Width = 400;
		vFScrollViewBuilder.Height = 488;
		vFScrollViewBuilder.MarginTop = 2000;
		vFScrollViewBuilder.MarginBottom = 2000;
		vFScrollViewBuilder.DragEffect = UIScrollView.DragEffect.None;
		vFScrollViewBuilder.DisableDragIfFits = true;
		// Rows anchor on MyGradeIndex only when at least ten rows follow it (index < Count - 10);
		// otherwise the last row is pinned to the bottom. An empty list with an index of -10 or
		// more falls through to the loop, which then adds nothing.
		if (MyGradeIndex < gradeList.Count - 1 - 9)
		{
			int num = 0;
			{
				foreach (GradeDto grade in gradeList)
				{
					// Row num sits at 220 + (MyGradeIndex - num) * 60: with index 3 and 20 rows,
					// row 3 is at 220, row 0 at 400 and row 19 at -740.
					vFScrollViewBuilder.Children.Add(CreateColliderBuilder(grade, 220f + (float)(MyGradeIndex - num) * 60f));
					num++;
				}
				return vFScrollViewBuilder;
			}
		}
		// Walks from the last row upward: row Count-1 sits at -220 and each earlier row 60 higher,
		// so with 5 rows row 0 is at 20.
		for (int i = gradeList.Count - 1; i >= 0; i--)
		{
			vFScrollViewBuilder.Children.Add(CreateColliderBuilder(gradeList[i], -220f + (float)(gradeList.Count - 1 - i) * 60f));
		}
		return vFScrollViewBuilder;
	}

	/// <summary>
	/// One transparent 400x60 row whose height matches the 60 spacing, so rows touch without
	/// overlapping.
	/// </summary>
	private static IVFGameObjectBuilder CreateColliderBuilder(GradeDto grade, float positionY)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Tranparent;
		vFGameObjectBuilder.Height = 60;
		vFGameObjectBuilder.Width = 400;
		vFGameObjectBuilder.LocalPosition = new VFPosition(0f, positionY, 0f);
		vFGameObjectBuilder.Children.Add(CreateGradeFrameBuilder());
		vFGameObjectBuilder.Children.Add(CreateGradeLabelBuilder(grade.Grade));
		vFGameObjectBuilder.Children.Add(CreateVoteCountLabelBuilder(grade.VoteCount));
		return vFGameObjectBuilder;
	}

	private static IVFGameObjectBuilder CreateGradeFrameBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.GradeFrame,
			Texture = MatchingTexture.GradeFrame,
			HasBoxCollider = false
		};
	}

	private static IVFGameObjectBuilder CreateGradeLabelBuilder(IVFMessage message)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.GradeLabel,
			Message = message,
			Width = 271,
			Height = 61,
			FontSize = 14,
			LocalPosition = new VFPosition(-46f, -2f, 0f),
		};
	}

	private static IVFGameObjectBuilder CreateHeaderBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Header,
			Texture = MatchingTexture.GradeListHeader,
			LocalPosition = new VFPosition(-10f, 254f, 0f)
		};
	}

	/// <summary>
	/// The count becomes text through ToString, and ShrinkContent scales it down to fit the 36x20
	/// box instead of overflowing.
	/// </summary>
	private static IVFGameObjectBuilder CreateVoteCountLabelBuilder(int voteCount)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.VoteCountLabel,
			Message = new VFMessage(voteCount.ToString()),
			Width = 36,
			Height = 20,
			LocalPosition = new VFPosition(107f, -9.5f, 0f),
			Overflow = UILabel.Overflow.ShrinkContent
		};
	}

	private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action close)
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.CloseButton;
		vFButtonBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
		vFButtonBuilder.LocalPosition = new VFPosition(5f, -352f, 0f);
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.SE = ResourceSE.SE_02;
		vFButtonBuilder.OnClick += close;
		return vFButtonBuilder;
	}
}
