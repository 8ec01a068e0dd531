/*
 * Shows an item-appeal popup on the event my page: a dimming mask, then a large framed background
 * that animates in and loads a web view of ItemAppealUrl inside it, with a close button. Create
 * first stores the current Unix time as the display time for appeal ids 1 to 3, then disables the
 * back key and builds the panel. Closing re-enables the back key and clears a flag that the
 * panel's IsDestroy check reads. afterClosePopup is attached to the panel's AfterDestroy, so the
 * caller hears about it only once the popup is gone.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.WebView;

public class EventItemAppealPopup : IMyPagePopup
{
	private enum Depth
	{
		Mask,
		Background,
		CloseButton
	}

	public int ItemAppealId { get; set; }

	public string ItemAppealUrl { get; set; }

	public void Create(Action afterClosePopup)
	{
		// Ids other than 1, 2 and 3 record no display time, but the popup is still shown.
		switch (ItemAppealId)
		{
			case 1:
				long unixTime = TimeUtil.GetUnixTime();
				EventMyPagePrefs.ShowedItemAppealPopup1DateAndTime = unixTime.ToString();
				break;
			case 2:
				long unixTime2 = TimeUtil.GetUnixTime();
				EventMyPagePrefs.ShowedItemAppealPopup2DateAndTime = unixTime2.ToString();
				break;
			case 3:
				EventMyPagePrefs.ShowedItemAppealPopup3DateAndTime = TimeUtil.GetUnixTime().ToString();
				break;
		}
		VFSceneManager.IsBackKeyEnabled = false;
		CreatePanel(afterClosePopup).Create();
	}

	private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
	{
		bool isExist = true;
		// The close button runs this. It only changes state and leaves removing the panel to the
		// IsDestroy condition added below.
		Action close = delegate
		{
			isExist = false;
			VFSceneManager.IsBackKeyEnabled = true;
		};
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder();
		vFPanelBuilder.NameAndDepth = PanelDepth.MyPagePopup;
		vFPanelBuilder.Children.Add(CreateMask());
		vFPanelBuilder.Children.Add(CreateBackground(close));
		// The panel counts as destroyable once close has run and set isExist to false.
		vFPanelBuilder.IsDestroy += () => !isExist;
		vFPanelBuilder.AfterDestroy += afterClosePopup;
		return vFPanelBuilder;
	}

	private VFGameObjectBuilder CreateMask()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Mask;
		vFGameObjectBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
		vFGameObjectBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		vFGameObjectBuilder.LocalPosition = new VFPosition(VFPositionType.Center, null);
		vFGameObjectBuilder.Height = ScreenUtil.MaskHeight;
		vFGameObjectBuilder.Width = ScreenUtil.MaskWidth;
		return vFGameObjectBuilder;
	}

	private VFGameObjectBuilder CreateBackground(Action close)
	{
		GameObject background = null;
		// The creation callback keeps the background object. The web view is built only after the
		// popup animation ends, and is then created under that object.
		return new VFGameObjectBuilder(delegate(GameObject gameObject)
		{
			background = gameObject;
		})
		{
			NameAndDepth = Depth.Background,
			Sprite = PopUpAtlas.BgPopupLarge,
			Position = new VFPosition(0f, 11f, 0f),
			Animation = new PopupAnimation(),
			OnAnimationEnd = delegate
			{
				CreateAnnouncementWebViewBuilder().Create(background);
			},
			Children = { CreateCloseButton(close) }
		};
	}

	private IVFGameObjectBuilder CreateAnnouncementWebViewBuilder()
	{
		return new VFWebViewBuilder
		{
			Name = "WebView",
			LocalPosition = new VFPosition(0f, 10f, 0f),
			Url = ItemAppealUrl,
			IsTransparent = true,
			UrlScheme = SiteSettings.UrlScheme,
			WebViewHeight = 615f,
			WebViewWidth = 400f,
			OnRetry = WebViewUtility.Retry
		};
	}

	/// <summary>
	/// The button runs closeEvent with sound SE_02 and the shared scale-up press effect.
	/// </summary>
	private VFButtonBuilder CreateCloseButton(Action closeEvent)
	{
		return new VFButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = new VFPosition(5f, -352f, 0f),
			SE = ResourceSE.SE_02,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = closeEvent
		};
	}
}
