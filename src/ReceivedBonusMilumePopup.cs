/*
 * Shows a notice that a bonus was received, as a panel with a full-screen mask over an animated
 * background holding one message label and a close button. The close button clears a local flag
 * captured by a lambda. The panel's IsDestroy check reads that flag, and once the panel is
 * destroyed the afterClosePopup callback passed to Create runs.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class ReceivedBonusMilumePopup : IMyPagePopup
{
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
				CreateMessageLabel(),
				CreateCloseButton(close),
			}
		};
	}

	/// <summary>
	/// Larger than the single-line labels of the release popups: 300 wide by 150 high with up to
	/// two lines, so the message can wrap once.
	/// </summary>
	VFLabelBuilder CreateMessageLabel()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Position = new VFPosition(0, 35, 0),
			Message = Message.ReceivedBonusMilume,
			Height = 150,
			Width = 300,
			Font = ResourceFont.MainFont,
			FontSize = 20,
			MaxLine = 2,
			Alignment = NGUIText.Alignment.Center,
			FontColor = SiteSettings.SiteColor.HexToColor(),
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
	/// There is no CheckButton member, so CloseButton is 3 here rather than 4.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		Label,
		CloseButton,
	}
}
