/*
 * Builds a popup of character icon buttons laid out two per row in a scroll view, one per
 * GetGradeDto, as a tree of builders that Create instantiates at once. The mask and a background
 * hang off a panel, and the background carries the close button, base, header and scroll view.
 * CreateScrollViewBuilder records the lowest row offset in the static Bottom, which the scroll
 * view callback reads to size the drag area. Clicking an icon stores its character id on the
 * session and opens GradeListPopupBuildHelper with the fetched list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class GetGradeListPopupBuildHelper
{
	/// <summary>
	/// NameAndDepth values for the widgets below; Tranparent marks the invisible drag area behind
	/// the icons.
	/// </summary>
	private enum Depth
	{
		Mask = 0,
		Background = 1,
		ScrollViewParent = 2,
		PopupBase = 3,
		Header = 4,
		GuideLabel = 5,
		Tranparent = 6,
		CharaIcon = 7,
		GradeLabel = 8,
		KissMark = 9,
		CloseButton = 0xA
	}

	private const float Top = 250f;

	private const float SpaceY = 195f;

	/// <summary>
	/// Written by CreateScrollViewBuilder and read by the scroll callback; because it is static, a
	/// popup built before that callback runs would overwrite it.
	/// </summary>
	private static float Bottom;

	/// <summary>
	/// gradeList must be non-null; an empty list yields a popup holding only the guide label.
	/// </summary>
	public static void Create(IList<GetGradeDto> gradeList)
	{
		IVFGameObjectBuilder builder = CreatePanelBuilder(gradeList);
		builder.Create(null);
	}

	private static IVFGameObjectBuilder CreatePanelBuilder(IList<GetGradeDto> gradeList)
	{
		// Captured by both lambdas: only the close button sets it, and the panel's IsDestroy
		// predicate returns it.
		bool isDestroy = false;
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder();
		vFPanelBuilder.NameAndDepth = PanelDepth.CommonPopup;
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
			Width = ScreenUtil.MaskWidth,
			SpriteType = UIBasicSprite.Type.Sliced
		};
	}

	private static IVFGameObjectBuilder CreateBackgroundBuilder(IList<GetGradeDto> gradeList, Action close)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Background;
		vFGameObjectBuilder.Sprite = PopUpAtlas.BgPopupLarge;
		vFGameObjectBuilder.LocalPosition = new VFPosition(0f, 11f, 0f);
		vFGameObjectBuilder.Animation = new PopupAnimation();
		vFGameObjectBuilder.Children.Add(CreateCloseButtonBuilder(close));
		vFGameObjectBuilder.Children.Add(CreatePopupBaseBuilder());
		vFGameObjectBuilder.Children.Add(CreateHeaderBuilder());
		vFGameObjectBuilder.Children.Add(CreateScrollViewParentBuilder(gradeList));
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

	private static IVFGameObjectBuilder CreateHeaderBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Header,
			Texture = MatchingTexture.GetGradeListHeader,
			LocalPosition = new VFPosition(0f, 264.5f, 0f)
		};
	}

	private static IVFGameObjectBuilder CreateScrollViewParentBuilder(IList<GetGradeDto> gradeList)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.LocalPosition = new VFPosition(0f, -43f, 0f);
		vFGameObjectBuilder.NameAndDepth = Depth.ScrollViewParent;
		vFGameObjectBuilder.Children.Add(CreateScrollViewBuilder(gradeList));
		return vFGameObjectBuilder;
	}

	private static IVFGameObjectBuilder CreateScrollViewBuilder(IList<GetGradeDto> gradeList)
	{
		// Bottom is read when this callback runs, not when the callback is created.
		VFScrollViewBuilder vFScrollViewBuilder = new VFScrollViewBuilder(delegate(GameObject gameObject)
		{
			CreateScrollAreaBuilder().Create(gameObject);
		});
		vFScrollViewBuilder.NameAndDepth = PanelDepth.PopupControl;
		vFScrollViewBuilder.Width = 400;
		vFScrollViewBuilder.Height = 533;
		vFScrollViewBuilder.MarginTop = 2000;
		vFScrollViewBuilder.MarginBottom = 2000;
		vFScrollViewBuilder.DragEffect = UIScrollView.DragEffect.None;
		vFScrollViewBuilder.DisableDragIfFits = true;
		vFScrollViewBuilder.Children.Add(CreateGuideLabelBuilder());
		for (int i = 0; i < gradeList.Count; i++)
		{
			vFScrollViewBuilder.Children.Add(CreateBestMatchCharaButtonBuilder(gradeList[i], i));
		}
		// Integer division gives the index of the last row: 5 grades give (4/2)=2, so Bottom =
		// -390; 1 or 0 grades give 0, since (-1)/2 truncates to 0.
		Bottom = 0f - (float)((gradeList.Count - 1) / 2) * 195f;
		return vFScrollViewBuilder;
	}

	private static IVFGameObjectBuilder CreateBestMatchCharaButtonBuilder(GetGradeDto grade, int index)
	{
		float localX = 0f;
		// Even indices take the left column at x -83, odd ones the right column at x 83.
		if (index % 2 == 0)
		{
			localX = -83f;
		}
		else
		{
			localX = 83f;
		}
		// Indices 0 and 1 sit at y 150, 2 and 3 at -45; the last row lands at 150 + Bottom.
		float localY = 150f - (float)(index / 2) * 195f;
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.CharaIcon;
		vFButtonBuilder.Texture = grade.CharaIcon;
		vFButtonBuilder.LocalPosition = new VFPosition(localX, localY, 0f);
		vFButtonBuilder.Height = 132;
		vFButtonBuilder.Width = 133;
		if (grade.IsBestMatch)
		{
			vFButtonBuilder.Children.Add(CreateKissMarkBuilder());
		}
		vFButtonBuilder.Children.Add(CreateGradeLabelBuilder(grade.Grade));
		vFButtonBuilder.SE = ResourceSE.SE_01;
		// The id is stored before the request runs; the result opens a second popup, and this
		// popup's destroy flag is left unset.
		vFButtonBuilder.OnClick += delegate
		{
			SessionManager.Matching.DisplayGradeCharaId = grade.CharaId;
			JudgeGradeListDao judgeGradeListDao = new JudgeGradeListDao(delegate(GradeListDto gradeList)
			{
				GradeListPopupBuildHelper.Create(gradeList);
			});
			judgeGradeListDao.Execute(null);
		};
		return vFButtonBuilder;
	}

	private static IVFGameObjectBuilder CreateGradeLabelBuilder(IVFMessage grade)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.GradeLabel,
			LocalPosition = new VFPosition(0f, -93f, 0f),
			Message = grade,
			FontSize = 15,
			Width = 120,
			Height = 45,
			Alignment = NGUIText.Alignment.Center,
		};
	}

	/// <summary>
	/// Height spans 250 down to Bottom: Bottom -390 gives 640 and a centre of (533-640)/2 = -53.5,
	/// so the top edge stays at 266.5, half the view height, and the area grows downward.
	/// </summary>
	private static IVFGameObjectBuilder CreateScrollAreaBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Tranparent;
		vFGameObjectBuilder.Width = 400;
		vFGameObjectBuilder.Height = (int)(250f - Bottom);
		vFGameObjectBuilder.LocalPosition = new VFPosition(0f, (533f - (float)vFGameObjectBuilder.Height) / 2f, 0f);
		// UIDragScrollView lets drags that start on this empty area scroll the view.
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameObject)
		{
			gameObject.AddComponent<UIDragScrollView>();
		};
		return vFGameObjectBuilder;
	}

	private static IVFGameObjectBuilder CreateGuideLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.GuideLabel,
			LocalPosition = new VFPosition(0f, 238f, 0f),
			Message = Message.GradeListGuide,
			FontSize = 14,
			Width = 350,
			Height = 14,
			Alignment = NGUIText.Alignment.Center,
		};
	}

	/// <summary>
	/// Offset 32 right and 32 down from the icon centre, without a collider of its own.
	/// </summary>
	private static IVFGameObjectBuilder CreateKissMarkBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.KissMark,
			Texture = MatchingTexture.KissMark,
			LocalPosition = new VFPosition(32f, -32f, 0f),
			HasBoxCollider = false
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
