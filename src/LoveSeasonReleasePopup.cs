/*
 * Shows a popup announcing a newly released love-season episode type, whose name the caller
 * supplies through a property before calling Create. Create builds a panel holding a full-screen
 * mask and an animated background with three labels, a button that jumps to the story map and a
 * close button. Closing works through a captured flag: the close button clears it, the panel's
 * IsDestroy check then reports true, and after destruction the caller's callback runs.
 */
using System;
using UnityEngine;
using LANNEZO.Core;


public class LoveSeasonReleasePopup : IMyPagePopup
{
	public int ReleasedLoveSeasonEpisodeTypeId { get; set; }
	/// <summary>
	/// Read when CreateEpisodeTypeNameLabel runs inside Create, so it has to be set before Create
	/// is called.
	/// </summary>
	public string ReleasedLoveSeasonEpisodeTypeName { get; set; }

	public void Create(Action afterClosePopup)
	{
		CreatePanel(afterClosePopup).Create();
	}

	IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
	{
		bool isExist = true;
		Action close = () => isExist = false;
		var panel = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.MyPagePopup,
		};

		panel.Children.Add(CreateMask());
		panel.Children.Add(CreateBackground(close));

		panel.IsDestroy += () => !isExist;
		panel.AfterDestroy += () => afterClosePopup();

		return panel;
	}

	VFGameObjectBuilder CreateMask()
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

	VFGameObjectBuilder CreateBackground(Action close)
	{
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
				CreateCheckButton(),
				CreateCloseButton(close),
			}
		};
	}

	VFLabelBuilder CreateLoveSeasonNameLabel()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Position = new VFPosition(-60, 85, 0),
			Message = Message.LoveSeason,
			Height = 80,
			Width = 100,
			Font = ResourceFont.MainFont,
			FontSize = 20,
			MaxLine = 1,
			Alignment = NGUIText.Alignment.Center,
			FontColor = SiteSettings.SiteColor.HexToColor(),
		};
	}

	VFLabelBuilder CreateEpisodeTypeNameLabel()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Position = new VFPosition(35, 85, 0),
			Message = new VFMessage(ReleasedLoveSeasonEpisodeTypeName),
			Height = 80,
			Width = 150,
			Font = ResourceFont.MainFont,
			FontSize = 20,
			MaxLine = 1,
			Alignment = NGUIText.Alignment.Center,
			FontColor = SiteSettings.SiteColor.HexToColor(),
		};
	}

	VFLabelBuilder CreateReleaseMessageLabel()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Position = new VFPosition(0, 60, 0),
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

	VFButtonBuilder CreateCheckButton()
	{
		return new VFButtonBuilder
		{
			NameAndDepth = Depth.CheckButton,
			Sprite = MyPageAtlas.CheckASAPButton,
			Position = new VFPosition(-4, 0, 0),
			SE = ResourceSE.SE_02,
			AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject),
			OnClick = () => {
					SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
					Scene.StoryMap.Move();
				},
		};
	}

	VFButtonBuilder CreateCloseButton(Action closeEvent)
	{
		return new VFButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = new VFPosition(5, -134, 0),
			SE = ResourceSE.SE_02,
			AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject),
			OnClick = closeEvent,
		};
	}

	/// <summary>
	/// Numbered the same way as in the other popups, Mask 0 through CloseButton 4, and here every
	/// member is used by a builder.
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
