/*
 * Builds and shows a one-off release popup on a mask, with three fixed-text labels and a close
 * button. Create assembles a panel builder and calls Create on it at once. The only state is a
 * local flag captured by the close lambda, which the panel's IsDestroy check reads, and after
 * destruction the caller's callback runs.
 */
using System;
using UnityEngine;
using LANNEZO.Core;


public static class LovePartYuikawaReleasePopupBuildHelper
{
	/// <summary>
	/// afterClosePopup is not stored here; the panel's AfterDestroy handler captures it and invokes
	/// it after the panel is destroyed.
	/// </summary>
	public static void Create(Action afterClosePopup)
	{
		CreatePanel(afterClosePopup).Create();
	}

	static IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
	{
		// The close button's lambda and the IsDestroy check share this flag: clicking close sets
		// it false, so the check starts returning true.
		bool isExist = true;
		Action close = () => isExist = false;

		var panel = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.MyPagePopup,
		};

		panel.Children.Add(CreateMask());
		// The mask is added first, then the background that carries every label and the close
		// button.
		panel.Children.Add(CreateBackground(close));

		panel.IsDestroy += () => !isExist;
		panel.AfterDestroy += () => afterClosePopup();

		return panel;
	}

	static VFGameObjectBuilder CreateMask()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(VFPositionType.Center),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
		};
	}

	static VFGameObjectBuilder CreateBackground(Action close)
	{
		// Inside the background the labels sit 25 units apart, at y 63, 38 and 13, and the close
		// button sits much lower at y -134.
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Sprite = MyPageAtlas.MyPageSmallPopupBackground,
			Position = new VFPosition(2, 36, 0),
			Animation = new PopupAnimation(),
			Children =
			{
				CreateLoveSeasonNameLabel(),
				CreateEpisodeTypeNameLabel(),
				CreateReleaseMessageLabel(),
				CreateCloseButton(close),
			}
		};
	}

	static VFLabelBuilder CreateLoveSeasonNameLabel()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Position = new VFPosition(0, 63, 0),
			Message = new VFMessage("恋愛編　唯川至"),
			Height = 80,
			Width = 250,
			Font = ResourceFont.MainFont,
			FontSize = 20,
			MaxLine = 1,
			Alignment = NGUIText.Alignment.Center,
			FontColor = SiteSettings.SiteColor.HexToColor(),
		};
	}

	static VFLabelBuilder CreateEpisodeTypeNameLabel()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Position = new VFPosition(0, 38, 0),
			Message = new VFMessage("恋愛編　志賀颯太郎"),
			Height = 80,
			Width = 250,
			Font = ResourceFont.MainFont,
			FontSize = 20,
			MaxLine = 1,
			Alignment = NGUIText.Alignment.Center,
			FontColor = SiteSettings.SiteColor.HexToColor(),
		};
	}

	static VFLabelBuilder CreateReleaseMessageLabel()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Position = new VFPosition(0, 13, 0),
			Message = Message.Release,
			Height = 80,
			Width = 250,
			Font = ResourceFont.MainFont,
			FontSize = 20,
			MaxLine = 1,
			Alignment = NGUIText.Alignment.Center,
			FontColor = SiteSettings.SiteColor.HexToColor(),
		};
	}

	static VFButtonBuilder CreateCloseButton(Action closeEvent)
	{
		return new VFButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = new VFPosition(5, -134, 0),
			SE = ResourceSE.SE_02,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = closeEvent,
		};
	}

	/// <summary>
	/// Members are numbered in declaration order, Mask 0 through CloseButton 4, and each builder
	/// passes one of them to NameAndDepth.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		Label,
		CheckButton,
		CloseButton,
	}
}
