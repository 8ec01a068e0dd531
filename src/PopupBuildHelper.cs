/*
 * Builds the game's shared modal popups: yes/no, OK, close, mid-size close and alert dialogs. Each
 * public method prepares builders for a screen mask, a background, buttons, a knight decoration
 * and content, passes them to CreatePanel, and calls Create on the result straight away, so
 * nothing is returned to the caller. The overloads that take a single message wrap it in a
 * one-element builder list and forward to the list overload. CreatePanel wires every button to a
 * flag that the panel reads through IsDestroy, so clicking any button closes the popup. An
 * optional callback can also run after the panel is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LANNEZO.Core;

public static class PopupBuildHelper
{
	/// <summary>
	/// YesNo共通ポップアップ生成
	/// </summary>
	public static void CreateCommonYesNoPopup(IVFMessage message, IVFSprite spriteYes, IVFSprite spriteNo, Action callbackYes = null, Action callbackNo = null, IVFSprite mask = null)
	{
		// メッセージ
		IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		// The label sits at y 40 here, 10 lower than in the OK and close variants, which use y 50.
		builderList.Add(CreateCommonLabel(new VFPosition(0, 40, 0), message));
		CreateCommonYesNoPopup(builderList, spriteYes, spriteNo, callbackYes, callbackNo, mask);
	}

	/// <summary>
	/// YesNo共通ポップアップ生成
	/// </summary>
	public static void CreateCommonYesNoPopup(IList<IVFGameObjectBuilder> builderList, IVFSprite spriteYes, IVFSprite spriteNo, Action callbackYes = null, Action callbackNo = null, IVFSprite mask = null)
	{
		// YESボタン
		VFButtonBuilder buttonYes = CreateCommonOKButton(new VFPosition(-69, 10, 0), null, callbackYes, spriteYes, 130, 52);

		// NOボタン
		VFButtonBuilder buttonNo = CreateCommonNGButton(new VFPosition(74, 10, 0), null, callbackNo, spriteNo, 130, 52);

		// Both buttons, the knight and the caller's builders become children of the background,
		// which is 400 wide and 272 high. Each button runs the caller's action first and then the
		// shared destroy handler.
		CreatePanel(CreateCommonMask(mask), CreateCommonBackground(272, 400), null, null, buttonYes, buttonNo, null, null, null, null, CreateCharmKnigtLeftBuilder(new VFPosition(-146.5f, 140, 0)), builderList).Create();
	}

	/// <summary>
	/// YesNo共通ポップアップ生成
	/// </summary>
	public static void CreateCommonYesNoPopup(IVFMessage message, IVFMessage buttonYes, IVFMessage buttonNo, Action callbackYes = null, Action callbackNo = null, IVFSprite mask = null)
	{
		// メッセージ
		VFLabelBuilder LabelMessage = CreateCommonLabel(new VFPosition(0, 50, 0), message);

		// OKボタン
		VFButtonBuilder buttonOK = CreateCommonOKButton(new VFPosition(-69, -9, 0), buttonYes, callbackYes, null, 150, 50);

		// NGボタン
		VFButtonBuilder buttonNG = CreateCommonNGButton(new VFPosition(74, -9, 0), buttonNo, callbackNo, null, 150, 50);

		// Unlike the sprite overload, the buttons show text labels over their default sprites. The
		// message is passed in the panel's label slot instead of through a builder list.
		CreatePanel(CreateCommonMask(mask), CreateCommonBackground(272, 400), null, LabelMessage, buttonOK, buttonNG, null, null, null, null, CreateCharmKnigtLeftBuilder(new VFPosition(-146.5f, 140, 0))).Create();
	}

	/// <summary>
	/// OK共通ポップアップ生成
	/// </summary>
	public static void CreateCommonOKPopup(IVFMessage message, IVFSprite spriteOK = null, Action callback = null, IVFSprite mask = null)
	{
		// メッセージ
		IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateCommonLabel(new VFPosition(0, 50, 0), message));
		// spriteOK is passed on even when it is null; CreateCommonOKButton then falls back to the
		// default OK sprite.
		CreateCommonOKPopup(builderList, spriteOK, callback, mask);
	}

	/// <summary>
	/// OK共通ポップアップ生成
	/// </summary>
	public static void CreateCommonOKPopup(IList<IVFGameObjectBuilder> builderList, IVFSprite spriteOK, Action callback = null, IVFSprite mask = null)
	{
		// OKボタン
		VFButtonBuilder buttonOK = CreateCommonOKButton(new VFPosition(0, -9, 0), null, callback, spriteOK, 130, 52);

		// 騎士
		VFGameObjectBuilder charmKnigtLeft = CreateCharmKnigtLeftBuilder(new VFPosition(-146.5f, 140, 0));

		// The callback becomes the OK button's click action and is not hooked to AfterDestroy,
		// because the callback slot of CreatePanel is left null.
		CreatePanel(CreateCommonMask(mask), CreateCommonBackground(272, 400), null, null, buttonOK, null, null, null, null, null, charmKnigtLeft, builderList).Create();
	}

	/// <summary>
	/// Close共通ポップアップ生成
	/// </summary>
	public static void CreateCommonClosePopup(IVFMessage message, Action callback = null, IVFSprite mask = null)
	{
		// メッセージ
		IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateCommonLabel(new VFPosition(0, 50, 0), message));
		CreateCommonClosePopup(builderList, callback, mask);
	}

	/// <summary>
	/// Close共通ポップアップ生成
	/// </summary>
	public static void CreateCommonClosePopup(IList<IVFGameObjectBuilder> builderList, Action callback = null, IVFSprite mask = null)
	{
		// 閉じるボタン
		VFButtonBuilder buttonClose = CreateCloseButton(new VFPosition(0, -154, 0), PopUpAtlas.ButtonPopupClose);

		// 騎士
		VFGameObjectBuilder charmKnigtLeft = CreateCharmKnigtLeftBuilder(new VFPosition(-146.5f, 140, 0));

		// The close button has no action of its own. The callback goes in the callback slot, so
		// CreatePanel attaches it to the panel's AfterDestroy.
		CreatePanel(CreateCommonMask(mask), CreateCommonBackground(272, 400), null, null, null, null, null, callback, buttonClose, null, charmKnigtLeft, builderList).Create();
	}

	/// <summary>
	/// Close中サイズ共通ポップアップ生成
	/// </summary>
	public static void CreateCommonMiddleClosePopup(IList<IVFGameObjectBuilder> builderList, Action callback = null, IVFSprite mask = null)
	{
		// 閉じるボタン
		VFButtonBuilder buttonClose = CreateCloseButton(new VFPosition(0, -278, 0), PopUpAtlas.ButtonPopupClose);

		// 騎士
		VFGameObjectBuilder charmKnigtLeft = CreateCharmKnigtLeftBuilder(new VFPosition(-146.5f, 238, 0));

		// The layout matches the standard close popup but uses the middle background, with the
		// close button moved to y -278 and the knight to y 238.
		CreatePanel(CreateCommonMask(mask), CreateMiddleBackground(), null, null, null, null, null, callback, buttonClose, null, charmKnigtLeft, builderList).Create();
	}

	/// <summary>
	/// アラート共通ポップアップ生成
	/// </summary>
	public static void CreateCommonAlertPopup(IVFMessage message, Action callback = null, IVFSprite mask = null)
	{
		// メッセージ
		IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		// The alert text sits at y -25, below the caution icon at y 118.
		builderList.Add(CreateCommonLabel(new VFPosition(0, -25, 0), message));
		CreateCommonAlertPopup(builderList, callback, mask);
	}

	/// <summary>
	/// アラート共通ポップアップ生成
	/// </summary>
	public static void CreateCommonAlertPopup(IList<IVFGameObjectBuilder> builderList, Action callback = null, IVFSprite mask = null)
	{
		// OKボタン
		VFButtonBuilder buttonOK = CreateCommonOKButton(new VFPosition(0, -100, 0), null, callback, PopUpAtlas.ButtonPopupClose, 130, 52);

		// 注意アイコン
		VFGameObjectBuilder cautionIcon = CreateCautionIcon(new VFPosition(0, 118, 0));

		// The OK button reuses the close sprite and carries the callback as its click action. The
		// small background has no width or height set, unlike CreateCommonBackground.
		CreatePanel(CreateCommonMask(mask), CreateSmallBackground(), null, null, buttonOK, null, null, null, null, cautionIcon, CreateCharmKnigtLeftBuilder(new VFPosition(-146.5f, 140, 0)), builderList).Create();
	}

	/// <summary>
	/// パネルバルダー生成
	/// </summary>
	static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, VFLabelBuilder title = null, VFLabelBuilder label = null, VFButtonBuilder okButton = null, VFButtonBuilder ngButton = null, VFButtonBuilder otherButton = null, Action callback = null, VFButtonBuilder closeButton = null, VFGameObjectBuilder cautionIcon = null, VFGameObjectBuilder charmKnigtLeft = null, IList<IVFGameObjectBuilder> builderList = null)
	{
		// 削除フラグ
		bool isExist = true;
		// isExist is captured by this closure and by the IsDestroy lambda below, so each popup
		// gets its own flag, and a click on any wired button sets it to false.
		Action destroyHandler = () =>
		{
			// ボタンが押されたらフラグを立てる
			isExist = false;
		};

		// パネル
		VFPanelBuilder panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.CommonPopup;

		// The mask is added before the background, so it comes first among the panel's children.
		if (mask != null)
		{
			panel.Children.Add(mask);
		}

		// Every content builder and the callback hang off the background. When background is null,
		// none of them is used and only the mask is added.
		if (background != null)
		{
            panel.Children.Add(background);

			if (title != null)
			{
                background.Children.Add(title);
            }
			if (label != null)
			{
                background.Children.Add(label);
            }
			if (okButton != null)
			{
                // This handler is added after any action the button factory already subscribed, so
                // the caller's action is subscribed first.
                okButton.OnClick += destroyHandler;
                background.Children.Add(okButton);
            }
			if (ngButton != null)
			{
                ngButton.OnClick += destroyHandler;
                background.Children.Add(ngButton);
            }
            if(otherButton != null)
            {
                otherButton.OnClick += destroyHandler;
                background.Children.Add(otherButton);
			}
			if (callback != null)
			{
                // The callback is tied to the panel's destruction rather than to one button, so it
                // runs whichever wired button closes the panel.
                panel.AfterDestroy += callback;
            }
			if (closeButton != null)
			{
                closeButton.OnClick += destroyHandler;
                background.Children.Add(closeButton);
			}
			if (cautionIcon != null)
			{
                background.Children.Add(cautionIcon);
			}

			if (charmKnigtLeft != null)
			{
                background.Children.Add(charmKnigtLeft);
            }

			if (builderList != null)
			{
                // Caller-supplied builders are appended last, after the fixed parts.
                background.Children.AddRange(builderList);
            }
		}

        // Before any click this returns false; once a wired button clears the flag, the panel
        // reports itself as destroyed.
        panel.IsDestroy += () => !isExist;

		return panel;
	}

    /// <summary>
	/// 共通ボタン
	/// </summary>
	static VFButtonBuilder CreateCommonOKButton(VFPosition position, IVFMessage message, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = PopupDepth.OKButton;
		// A null sprite falls back to ButtonPopupOK; the sprite overloads of the public methods
		// can pass null here.
		builder.Sprite = sprite ?? PopUpAtlas.ButtonPopupOK;
		builder.Position = position;

		// The press effect is applied through AddSetting, which receives the created GameObject
		// rather than the builder.
		builder.AddSetting += (GameObject gameObject) =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};

		// サイズ設定
		if (width > 0)
		{
			// This runs only when width is above 0. Passing 0 or a negative value keeps the
			// builder's own width, so 130 sets 130 while 0 sets nothing.
			builder.Width = width;
		}
		if (height > 0)
		{
			builder.Height = height;
		}

		// SE設定
		builder.SE = ResourceSE.SE_01;

		if (message != null)
		{
			builder.Children.Add(CreateButtonLabel(message));
		}

		if (action != null)
		{
			builder.OnClick += action;
		}

		return builder;
	}

	/// <summary>
	/// 共通ボタン
	/// </summary>
	static VFButtonBuilder CreateCommonNGButton(VFPosition position, IVFMessage message, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
	{
		// This follows the CreateCommonOKButton pattern but uses NGButton depth, the ButtonPopupNO
		// default sprite and sound SE_02.
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = PopupDepth.NGButton;
		builder.Sprite = sprite ?? PopUpAtlas.ButtonPopupNO;
		builder.Position = position;

		builder.AddSetting += (GameObject gameObject) =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};

		// サイズ設定
		if (width > 0)
		{
			builder.Width = width;
		}
		if (height > 0)
		{
			builder.Height = height;
		}

		// SE設定
		builder.SE = ResourceSE.SE_02;

		if (message != null)
		{
			builder.Children.Add(CreateButtonLabel(message));
		}

		if (action != null)
		{
			builder.OnClick += action;
		}

		return builder;
	}

	/// <summary>
	/// 共通ボタン
	/// </summary>
	static VFButtonBuilder CreateCommonOtherButton(VFPosition position, IVFMessage message, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
	{
		// Same pattern again, but the default sprite is Back and it sets LocalPosition instead of
		// Position.
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = PopupDepth.OtherButton;
		builder.Sprite = sprite ?? PopUpAtlas.Back;
		builder.LocalPosition = position;

		builder.AddSetting += (GameObject gameObject) =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};

		// サイズ設定
		if (width > 0)
		{
			builder.Width = width;
		}
		if (height > 0)
		{
			builder.Height = height;
		}

		// SE設定
		builder.SE = ResourceSE.SE_02;

		if (message != null)
		{
			builder.Children.Add(CreateButtonLabel(message));
		}

		if (action != null)
		{
			builder.OnClick += action;
		}

		return builder;
	}

	/// <summary>
	/// ボタンのラベル
	/// </summary>
	static VFLabelBuilder CreateButtonLabel(IVFMessage message)
	{
		// The label is 300 by 50, placed at its parent button's origin, and wraps to at most two
		// lines of 20-point text.
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = PopupDepth.ButtonLabel;
		builder.Height = 50;
		builder.Width = 300;
		builder.Message = message;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 20;
		builder.MaxLine = 2;
		builder.LocalPosition = new VFPosition(0, 0, 0);
		return builder;
	}

	/// <summary>
	/// タイトル用のラベル
	/// </summary>
	static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, Color cl = default(Color), int fontSize = 28)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = PopupDepth.Title;
		builder.LocalPosition = position;
		// message.Message is read directly, so a null message throws. The text gets a [b] prefix
		// inside a new VFMessage.
		builder.Message = new VFMessage("[b]" + message.Message);
		builder.Height = 200;
		builder.Width = 400;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = fontSize;
		builder.MaxLine = 3;
		builder.FontColor = cl;
		return builder;
	}
	/// <summary>
	/// 内容表示用ラベル
	/// </summary>
	static VFLabelBuilder CreateCommonLabel(VFPosition position, IVFMessage message, Color? cl = null, int fontSize = 18)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = PopupDepth.Label;
		builder.LocalPosition = position;
		// As in the title label, a null message throws here and the text is wrapped in a new
		// [b]-prefixed VFMessage.
		builder.Message = new VFMessage("[b]" + message.Message);
		builder.Height = 172;
		builder.Width = 296;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = fontSize;
		builder.MaxLine = 8;

		// A null colour means the site colour, parsed from its hex string. An explicit colour,
		// black included, is used as given.
		if (!cl.HasValue)
		{
			builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		}
		else
		{
			builder.FontColor = cl.Value;
		}
		
		return builder;
	}

    /// <summary>
	/// ×ボタン
	/// </summary>
	static VFButtonBuilder CreateCloseButton(VFPosition position, IVFSprite sprite = null)
	{
		// Unlike the OK and NG buttons, this sets no size and no click action; CreatePanel adds
		// the destroy handler.
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = PopupDepth.CloseButton;
		builder.Sprite = sprite ?? PopUpAtlas.Back;
		builder.LocalPosition = position;

		// SE設定
		builder.SE = ResourceSE.SE_02;

		builder.AddSetting += (GameObject gameObject) =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return builder;
	}

	/// <summary>
	/// 背景マスク
	/// </summary>
	static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = PopupDepth.Mask;
		if (sprite != null)
		{
			builder.Sprite = sprite;
		}
		builder.LocalPosition = new VFPosition(0, 0, 0);
		// Each side is the base size plus 100. Centred at the origin, that overshoots the base
		// area by 50 on every edge; for example, a 640 by 1136 base gives 740 by 1236.
		builder.Height = VFSettingManager.Config.BaseHeight + 100;
		builder.Width = VFSettingManager.Config.BaseWidth + 100;
		return builder;
	}

	/// <summary>
	/// ポップアップ背景
	/// </summary>
	static VFGameObjectBuilder CreateCommonBackground(int height, int width)
	{
		// The parameters are height then width, so the callers' (272, 400) gives a background 272
		// high and 400 wide, shifted up 50 units.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = PopupDepth.Background;
		builder.Sprite = PopUpAtlas.BgPopupSmall;
		builder.LocalPosition = new VFPosition(0, 50, 0);
		builder.Height = height;
		builder.Width = width;
		builder.Animation = new PopupAnimation();
		return builder;
	}

	/// <summary>
	/// 騎士 右側
	/// </summary>
	static VFGameObjectBuilder CreateCharmKnigtRightBuilder()
	{
		// This is the right-hand counterpart at a fixed x of 146.5, the mirror of the left
		// knight's usual -146.5.
		VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) =>
		{
			UIWidget uiWidget = gameObject.GetComponent<UIWidget>();
			uiWidget.pivot = UIWidget.Pivot.Top;
		});
		builder.NameAndDepth = PopupDepth.Charm;
		builder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight;
		builder.Position = new VFPosition(146.5f, 140, 0);
		builder.Animation = new CharmRightAnimation();
		return builder;
	}

	/// <summary>
	/// 騎士 左側
	/// </summary>
	static VFGameObjectBuilder CreateCharmKnigtLeftBuilder(VFPosition position)
	{
		// The constructor callback sets the widget pivot to Top, so the given position places the
		// sprite's top centre, for example 140 units up.
		VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) =>
		{
			UIWidget uiWidget = gameObject.GetComponent<UIWidget>();
			uiWidget.pivot = UIWidget.Pivot.Top;
		});
		builder.NameAndDepth = PopupDepth.Charm;
		builder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
		builder.Position = position;
		builder.Animation = new CharmLeftAnimation();
		return builder;
	}


	/// <summary>
	/// ポップアップ背景
	/// </summary>
	static VFGameObjectBuilder CreateSmallBackground()
	{
		// These background builders set no size, only a sprite and a vertical offset: 50 for
		// small, 26 for middle and 13 for large.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = PopupDepth.Background;
		builder.Sprite = PopUpAtlas.BgPopupSmall;
		builder.LocalPosition = new VFPosition(0, 50, 0);
		builder.Animation = new PopupAnimation();
		return builder;
	}

	/// <summary>
	/// ポップアップ背景
	/// </summary>
	static VFGameObjectBuilder CreateMiddleBackground()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = PopupDepth.Background;
		builder.Sprite = PopUpAtlas.BgPopupMiddle;
		builder.LocalPosition = new VFPosition(0, 26, 0);
		builder.Animation = new PopupAnimation();
		return builder;
	}

	/// <summary>
	/// ポップアップ背景
	/// </summary>
	static VFGameObjectBuilder CreateLargeBackground()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = PopupDepth.Background;
		builder.Sprite = PopUpAtlas.BgPopupLarge;
		builder.LocalPosition = new VFPosition(0, 13, 0);
		builder.Animation = new PopupAnimation();
		return builder;
	}

	/// <summary>
	/// 注意アイコン
	/// </summary>
	static VFGameObjectBuilder CreateCautionIcon(VFPosition position)
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = PopupDepth.CautionIcon;
		builder.Sprite = PopUpAtlas.IconCaution;
		builder.Position = position;
		return builder;
	}
}
