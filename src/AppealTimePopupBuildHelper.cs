/*
 * Builds the appeal-time popups (explanation, stamina shortage, stamina and coin shortage, stamina
 * recovered, error) from UI builder objects. Each public method makes its parts through the
 * private factory methods and hands them to CreatePanel, which nests them under one panel and
 * wires the buttons. The positive and close buttons flip a flag that is shared per panel, and the
 * panel's IsDestroy check reads that flag. Every public method calls Create() on the returned
 * builder at once, so calling one shows that popup.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 決戦時間関連のPopup生成処理
/// </summary>
public static class AppealTimePopupBuildHelper
{
	/// <summary>
	/// Each part's NameAndDepth comes from this enum, so the member order fixes the values: Mask is
	/// 0 and CloseButton is 8.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		CautionIcon,
		Charm,
		Title,
		Subtitle,
		Label,
		PositiveButton,
		CloseButton
	}

	/// <summary>
	/// 決戦時間の説明表示Popup作成
	/// </summary>
	public static void CreateExplanationPopup()
	{
		// Passes a texture background instead of a sprite and no caution icon, labels or positive
		// button, so the close button is the only way to dismiss the popup.
		CreatePanel
		(
			CreateMask(),
			CreateBackgroundTexture(AppealTimeTexture.ExplanationBackground, new VFPosition(0, 26, 0)),
			null,
			CreateCharmObject(AppealTimeAtlas.ObjectPopupCharmBishopRight, new VFPosition(146.5f, 271, 0)),
			null,
			null,
			null,
			null,
			null,
			CreateCloseButton(new VFPosition(5, -290, 0), () => 
			{
				// Moves the tutorial on only at step TUTORIAL_TD12; at any other step the close
				// button just dismisses the popup.
				if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
					MotedoMissionTutorialHelper.SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow2);
			})
		).Create();
	}

	/// <summary>
	/// スタミナ不足Popup作成
	/// </summary>
	public static void CreateStaminaShortagePopup()
	{
		// The coin count is read and formatted once, when the popup is built, so the body label
		// does not update if the count changes while the popup is open.
		CreatePanel
		(
			CreateMask(),
			CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 26, 0)),
			CreateCautionIcon(new VFPosition(0, 110, 0)),
			CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 121, 0)),
			CreateTitleLabel(new VFPosition(0, 51, 0), new VFMessage(Message.StaminaShortageTitle.Message), true, 40, 250, 22),
			CreateSubtitleLabel(new VFPosition(0, 30, 0), new VFMessage(Message.StaminaShortageBody.Message), 20, 300, 14),
			CreateBodyLabel(new VFPosition(0, 4, 0), new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18),
			CreatePositiveButton(AppealTimeAtlas.StaminaRecoverButton, new VFPosition(0, -49, 0), () =>
			{
				// Resets ExchangeStatus to 0 before the recover request is sent.
				SessionManager.AppealTime.ExchangeStatus = 0;
				// スタミナ回復
				new StaminaRecoverDao((result) =>
				{
					// On success the follow-up runs in AppealTimeHelper; on failure an OK popup is
					// shown whose button moves to the Start scene.
					if(result)
					{
						// スタミナ回復後の処理
						AppealTimeHelper.AfterStaminaRecoverProcess();
					}
					else
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop,
                            (IVFSprite)null,
							() => { Scene.Start.Move(); }, PopUpAtlas.CommonMaskBackground);
					}
				}).Execute(null);
			}),
			null,
			CreateCloseButton(new VFPosition(5, -130, 0), null)
		).Create();
	}

	/// <summary>
	/// スタミナ・コイン不足Popup作成
	/// </summary>
	public static void CreateStaminaAndCoinShortagePopup()
	{
		CreatePanel
		(
			CreateMask(),
			CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 26, 0)),
			CreateCautionIcon(new VFPosition(0, 110, 0)),
			CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 121, 0)),
			CreateTitleLabel(new VFPosition(0, 51, 0), new VFMessage(Message.StaminaShortageTitle.Message), true, 40, 250, 22),
			CreateSubtitleLabel(new VFPosition(0, 30, 0), new VFMessage(Message.StaminaAndCoinShortageBody.Message), 20, 300, 14),
			CreateBodyLabel(new VFPosition(0, 4, 0), new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18),
			CreatePositiveButton(AppealTimeAtlas.GoCoinShopButton, new VFPosition(0, -49, 0), () =>
			{
				// The shop builder is created on each click. Until the age choice is done, the age
				// choice is shown instead of the coin shop.
				var _ShopBuildHelper = new ShopBuildHelper();
				if(ShopScene.IsAgeChoiceDone == false)
				{
					_ShopBuildHelper.CreateAgeChoice(false, 2);
				}
				else
				{
					_ShopBuildHelper.CreateCoinShop(false);
				}
			}),
			null,
			CreateCloseButton(new VFPosition(5, -130, 0), null)
		).Create();
	}

	/// <summary>
	/// 決戦時間スタミナ回復Popup作成
	/// </summary>
	public static void CreateStaminaRecoveredPopup()
	{
		// Has no caution icon and no positive button. The background sits at y 0 and the other
		// parts are placed lower to match, for example the charm at y 95 instead of 121.
		CreatePanel
		(
			CreateMask(),
			CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 0, 0)),
			null,
			CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 95, 0)),
			CreateTitleLabel(new VFPosition(0, 32, 0), new VFMessage(Message.StaminaRecoveredTitle.Message), false, 40, 250, 22),
			null,
			CreateBodyLabel(new VFPosition(0, -16, 0), new VFMessage(string.Format(Message.StaminaRecoveredBody.Message, SessionManager.UserStatus.Stamina, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18),
			null,
			null,
			CreateCloseButton(new VFPosition(5, -156, 0), null)
		).Create();
	}

	/// <summary>
	/// 決戦時間エラーPopup作成
	/// </summary>
	public static void CreateErrorPopup()
	{
		// Passes no close button, so the OK button, which moves to the Start scene, is the only
		// way out.
		CreatePanel
		(
			CreateMask(),
			CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 156, 0)),
			CreateCautionIcon(new VFPosition(0, 240, 0)),
			CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 251, 0)),
			null,
			null,
			CreateBodyLabel(new VFPosition(0, 155, 0), new VFMessage(Message.AppealInfoLackBody.Message), 55, 300, 18),
			CreatePositiveButton(PopUpAtlas.ButtonPopupOK, new VFPosition(0, 80, 0), () =>
			{
				Scene.Start.Move();
			}),
			null,
			null
		).Create();
	}

	/// <summary>
	/// Mask and background go straight under the panel; every other part is added as a child of
	/// background. Background must therefore be non-null whenever any of those parts is passed, or
	/// the Add call throws. Callback is hooked to AfterDestroy.
	/// </summary>
	private static IVFGameObjectBuilder CreatePanel
	(
		VFGameObjectBuilder mask,
		VFGameObjectBuilder background,
		VFGameObjectBuilder cautionIcon = null,
		VFGameObjectBuilder charm = null,
		VFLabelBuilder title = null,
		VFLabelBuilder subtitle = null,
		VFLabelBuilder label = null,
		VFButtonBuilder positiveButton = null,
		Action callback = null,
		VFButtonBuilder closeButton = null
	) 
	{
		// Panel
		var isExist = true;
		// isExist is captured by this closure and by the IsDestroy lambda below, giving each panel
		// one flag that is shared between its buttons and its destroy check.
		Action panelDestroy = () => { isExist = false; };
		var panel = new VFPanelBuilder()
		{
			NameAndDepth = PanelDepth.CommonPopup
		};

		// Mask
		if(mask != null) panel.Children.Add(mask);
		// 背景
		if(background != null) panel.Children.Add(background);
		// 注意アイコン
		if(cautionIcon != null) background.Children.Add(cautionIcon);
		// 魔導士
		if(charm != null) background.Children.Add(charm);
		// Title
		if(title != null) background.Children.Add(title);
		// Subtitle
		if(subtitle != null) background.Children.Add(subtitle);
		// Label
		if(label != null) background.Children.Add(label);
		// 実行ボタン
		if(positiveButton != null)
		{
			// Added after the action attached in CreatePositiveButton, so the button's own action
			// is registered before the panel is marked closed.
			positiveButton.OnClick += panelDestroy;
			background.Children.Add(positiveButton);
		}
		// Panel Destroy処理後の呼び出しCallback
		if(callback != null)
		{
			// Runs after the panel is destroyed, not on a button click.
			panel.AfterDestroy += callback;
		}
		// Close Button
		if(closeButton != null) 
		{
			// Either button clearing the flag is enough to end the panel; a panel with neither
			// button never sets it.
			closeButton.OnClick += panelDestroy;
			background.Children.Add(closeButton);
		}
		// Returns true once isExist is false, that is after any click on the positive or close
		// button.
		panel.IsDestroy += () => !isExist;

		return panel;
	}

	/// <summary>
	/// Centered, sliced sprite sized to ScreenUtil's mask width and height, so it covers the screen
	/// behind the popup.
	/// </summary>
	private static VFGameObjectBuilder CreateMask()
	{
		// マスク
		return new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(VFPositionType.Center),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth
		};
	}
	
	/// <summary>
	/// Sprite-based background with the popup animation; the explanation popup uses the texture
	/// version below instead.
	/// </summary>
	private static VFGameObjectBuilder CreateBackgroundSprite(IVFSprite sprite, VFPosition position)
	{
		// 背景
		return new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.Background,
			Sprite = sprite,
			Position = position,
			Animation = new PopupAnimation()
		};
	}
	
	private static VFGameObjectBuilder CreateBackgroundTexture(IVFTexture texture, VFPosition position)
	{
		// 背景
		return new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.Background,
			Texture = texture,
			Position = position,
			Animation = new PopupAnimation()
		};
	}

	private static VFGameObjectBuilder CreateCautionIcon(VFPosition position)
	{
		// 注意アイコン
		return new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.CautionIcon,
			Sprite = PopUpAtlas.IconCaution,
			Position = position,
		};
	}
	
	/// <summary>
	/// The setup action sets the widget pivot to Top, so the given position places the charm's top
	/// edge rather than its center.
	/// </summary>
	private static VFGameObjectBuilder CreateCharmObject(IVFSprite sprite, VFPosition position)
	{
		// 魔導士
		return new VFGameObjectBuilder
		(
			(gameObject) =>
			{
				var widget = gameObject.GetComponent<UIWidget>();
				widget.pivot = UIWidget.Pivot.Top;
			}
		) 
		{
			NameAndDepth = Depth.Charm,
			Sprite = sprite,
			Position = position,
			Animation = new CharmRightAnimation()
		};
	}

	/// <summary>
	/// When isBold is set, the message is passed through StringUtil.AddBoldTags. The label allows
	/// up to 2 centered lines in the site color; for example, the stamina shortage title is 250
	/// wide, 40 high, font size 22, bold.
	/// </summary>
	private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, bool isBold, int height, int width, int fontSize = 28)
	{
		var returnVal = new VFLabelBuilder
		{
			NameAndDepth = Depth.Title,
			Position = position
		};
		if(isBold) returnVal.Message = StringUtil.AddBoldTags(message);
		else returnVal.Message = message;
		returnVal.Height = height;
		returnVal.Width = width;
		returnVal.Font = ResourceFont.MainFont;
		returnVal.FontSize = fontSize;
		returnVal.MaxLine = 2;
		returnVal.Alignment = NGUIText.Alignment.Center;
		returnVal.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		return returnVal;
	}

	/// <summary>
	/// Like the title but never bold and limited to a single line.
	/// </summary>
	private static VFLabelBuilder CreateSubtitleLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Subtitle,
			Position = position,
			Message = message,
			Height = height,
			Width = width,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			MaxLine = 1,
			Alignment = NGUIText.Alignment.Center,
			FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
		};
	}

	/// <summary>
	/// Body text is black instead of the site color and allows up to 2 lines, for example 300 wide
	/// and 40 high with font size 18 in the shortage popups.
	/// </summary>
	private static VFLabelBuilder CreateBodyLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20)
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			Position = position,
			Message = message,
			Height = height,
			Width = width,
			Font = ResourceFont.MainFont,
			FontSize = fontSize,
			MaxLine = 2,
			Alignment = NGUIText.Alignment.Center,
			FontColor = Color.black
		};
	}

	/// <summary>
	/// Plays SE_01. The action is attached only when it is non-null; CreatePanel later adds the
	/// panel-close handler after it.
	/// </summary>
	private static VFButtonBuilder CreatePositiveButton(IVFSprite sprite, VFPosition position, Action action = null)
	{
		var returnVal = new VFButtonBuilder
		{
			NameAndDepth = Depth.PositiveButton,
			Sprite = sprite,
			Position = position,
			SE = ResourceSE.SE_01
		};
		if(action != null) returnVal.OnClick += action;
		return returnVal;
	}
	
	/// <summary>
	/// Plays SE_02 and always adds a scale-up effect on press through AddSetting, whether or not an
	/// action is given.
	/// </summary>
	private static VFButtonBuilder CreateCloseButton(VFPosition position, Action action = null)
	{
		var returnVal = new VFButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = position,
			SE = ResourceSE.SE_02
		};
		if(action != null) returnVal.OnClick += action;
		returnVal.AddSetting += (gameObject) =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return returnVal;
	}
}
