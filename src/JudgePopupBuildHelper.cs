/*
 * Builds small modal confirmation popups out of builder objects and then creates them. Each public
 * method picks a title position and buttons, and hands all the parts to CreatePanel. CreatePanel
 * puts the mask and background directly on a panel and nests every other part under the
 * background. It also links each button to a shared flag that the panel checks to know it should
 * be destroyed. The private factories set fixed sizes, fonts, sprites and depth tags, and fill in
 * defaults when an optional argument is null or not positive.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class JudgePopupBuildHelper
{
    /// <summary>
    /// Two-button confirmation. The caller's callback is attached to the OK button only, so NG just
    /// closes the popup. The title sits 32 units above center, and the body 4 below it.
    /// </summary>
    public static void CreateVoteCardCoinUseConfirmPopup(
        string title,
        string body,
        Action callback)
    {
        // The background is 272 high and 400 wide, and the title and body colors are given
        // explicitly. The OK button sits left of center at x -69 and NG right at x 74, both 66
        // below center. Neither button gets a text label, because both messages are null.
        var panel = CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(272, 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(new VFPosition(0f, 32f, 0f), new VFMessage(title), StringUtil.HexToColor(SiteSettings.SiteColor), 20),
            label: CreateCommonLabel(new VFPosition(0f, -4f, 0f), new VFMessage(body), StringUtil.HexToColor("#000000"), 14),
            okButton: CreateCommonOKButton(new VFPosition(-69f, -66f, 0f), null, callback, width: 130, height: 52),
            ngButton: CreateCommonNGButton(new VFPosition(74f, -66f, 0f), null, width: 130, height: 52)
        );

        panel.Create();
    }

    /// <summary>
    /// Same layout as the vote-card popup, except the title is raised to y 51 instead of 32.
    /// </summary>
    public static void CreateForecastcardCoinUseConfirmPopup(
        string title,
        string body,
        Action callback)
    {
        var panel = CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(272, 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(new VFPosition(0f, 51f, 0f), new VFMessage(title), StringUtil.HexToColor(SiteSettings.SiteColor), 20),
            label: CreateCommonLabel(new VFPosition(0f, -4f, 0f), new VFMessage(body), StringUtil.HexToColor("#000000"), 14),
            okButton: CreateCommonOKButton(new VFPosition(-69f, -66f, 0f), null, callback, width: 130, height: 52),
            ngButton: CreateCommonNGButton(new VFPosition(74f, -66f, 0f), null, width: 130, height: 52)
        );

        panel.Create();
    }

    /// <summary>
    /// Single-button notice. One OK button is centered at y -62 and there is no body label or NG
    /// button.
    /// </summary>
    public static void CreateForecastDonePopup(
        string title,
        Action callback)
    {
        // Passes ButtonPopupOK explicitly, because without a sprite CreateCommonOKButton would use
        // ButtonPopupYes.
        var button = CreateCommonOKButton(new VFPosition(0f, -62f, 0f), null, callback, sprite: PopUpAtlas.ButtonPopupOK, width: 130, height: 52);
        
        var panel = CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(272, 400),
            charm: CreateCharmSmallObjectBuilder(),
            title:  CreateTitleLabel(new VFPosition(0f, 37f, 0f), new VFMessage(title), StringUtil.HexToColor(SiteSettings.SiteColor), 20),
            okButton: button
        );
        
        panel.Create();
    }
    
    /// <summary>
    /// Tags for NameAndDepth. Declaration order gives the members the ordinal values 0 to 10, from
    /// Mask through CloseButton.
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        Charm,
        Title,
        Label,
        OKButton,
        NGButton,
        OtherButton,
        ButtonLabel,
        IconCaution,
        CloseButton,
    }

    /// <summary>
    /// Assembles the panel. Only mask and background are attached to the panel itself, and every
    /// other part is added as a child of background. Every button passed in closes the popup when
    /// clicked.
    /// </summary>
    static IVFGameObjectBuilder CreatePanel(
        VFGameObjectBuilder mask,
        VFGameObjectBuilder background,
        VFGameObjectBuilder charm = null,
        VFLabelBuilder title = null,
        VFLabelBuilder label = null,
        VFButtonBuilder okButton = null,
        VFButtonBuilder ngButton = null,
        VFButtonBuilder otherButton = null,
        Action callback = null,
        VFButtonBuilder closeButton = null,
        VFGameObjectBuilder iconCaution = null,
        VFLabelBuilder label2 = null
        )
    {
        // Each call captures its own flag, so separate popups never share close state.
        bool isExist = true;
        // Wired into every button below. Any one click is enough to mark the popup for
        // destruction.
        Action destroyAction = () => isExist = false;

        var panel = new VFPanelBuilder();
        // Every popup built here uses the same panel depth, PanelDepth.CommonPopup.
        panel.NameAndDepth = PanelDepth.CommonPopup;

        //マスクをセット
        if (mask != null)
        {
            panel.Children.Add(mask);
        }

        //バックグラウンドをセット
        if (background != null)
        {
            panel.Children.Add(background);
        }
    
        //キャラクターをセット
        if (charm != null)
        {
            background.Children.Add(charm);
        }

        //タイトルをセット
        if (title != null)
        {
            background.Children.Add(title);
        }

        //メッセージをセット
        if (label != null)
        {
            background.Children.Add(label);
        }

        //OKボタンをセット
        if (okButton != null)
        {
            // Combining the delegates keeps the button's own action, which already holds the
            // caller's callback, and it runs before destroyAction because it was added first. If
            // OnClick is null, the result is just destroyAction.
            okButton.OnClick = okButton.OnClick + destroyAction;
            background.Children.Add(okButton);
        }

        //NOボタンをセット
        if (ngButton != null)
        {
            ngButton.OnClick = ngButton.OnClick + destroyAction;
            background.Children.Add(ngButton);
        }

        //Otherボタンをセット
        if (otherButton != null)
        {
            otherButton.OnClick = otherButton.OnClick + destroyAction;
            background.Children.Add(otherButton);
        }

        //破壊後のコールバックをセット
        if (callback != null)
        {
            // This callback is attached to the background's AfterDestroy, not to a button. It is
            // meant to run once the popup is torn down, whichever button closed it.
            background.AfterDestroy = background.AfterDestroy + callback;
        }

        //閉じるボタンをセット
        if (closeButton != null)
        {
            closeButton.OnClick = closeButton.OnClick + destroyAction;
            background.Children.Add(closeButton);
        }

        //Cautionアイコンをセット
        if (iconCaution != null)
        {
            background.Children.Add(iconCaution);
        }
        
        if (label2 != null)
        {
            background.Children.Add(label2);
        }

        // The panel reports it should be destroyed once any wired button has set isExist to false.
        panel.IsDestroy = panel.IsDestroy + (() => !isExist);
        return panel;
    }

    /// <summary>
    /// Full-screen mask. It is centered and 100 units larger than the configured base width and
    /// height, so it overlaps every screen edge. The sprite is set only when one is supplied.
    /// </summary>
    static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
    {
        var mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        
        if (sprite != null)
        {
            mask.Sprite = sprite;
        }
        
        mask.LocalPosition = new VFPosition(0f, 0f, 0f);
        mask.Height = VFSettingManager.Config.BaseHeight + 100;
        mask.Width = VFSettingManager.Config.BaseWidth + 100;

        return mask;
    }

    /// <summary>
    /// Note the parameter order: height first. The calls in this file pass (272, 400), giving a
    /// 400-wide, 272-tall box.
    /// </summary>
    static VFGameObjectBuilder CreateCommonBackground(int height, int width)
    {
        var background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Sprite = PopUpAtlas.BgPopupSmall;
        background.LocalPosition = new VFPosition(0f, 0f, 0f);
        background.Height = height;
        background.Width = width;

        // The entrance animation is attached to the background, so every child under it moves with
        // it.
        background.Animation = new PopupAnimation();

        return background;
    }

    static VFGameObjectBuilder CreateCharmSmallObjectBuilder()
    {
        // The lambda runs against the created GameObject. It pins the widget pivot to Top, so
        // Position places the charm's top edge.
        var builder = new VFGameObjectBuilder(
            gameObject =>
            {
                var widget = gameObject.GetComponent<UIWidget>();
                widget.pivot = UIWidget.Pivot.Top;
            });

        builder.NameAndDepth = Depth.Charm;
        builder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
        // The charm is offset left of center and above the background, at x -146.5 and y 95.
        builder.Position = new VFPosition(-146.5f, 95f, 0f);

        builder.Animation = new CharmLeftAnimation();

        return builder;
    }

    /// <summary>
    /// Title label with up to 5 lines. The color must be supplied, and every caller here passes 20
    /// instead of the 28 default.
    /// </summary>
    static VFLabelBuilder CreateTitleLabel(
        VFPosition position,
        IVFMessage message, Color cl, int fontSize = 28 )
    {
        var label = new VFLabelBuilder();

        label.NameAndDepth = Depth.Title;
        label.Position = position;
        label.Message = message;
        label.Height = 200;
        label.Width = 400;
        label.Font = ResourceFont.MainFont;
        label.FontSize = fontSize;
        label.MaxLine = 5;
        label.SpacingY = 3;

        label.FontColor = cl;

        return label;
    }

    /// <summary>
    /// Body label with up to 4 lines. When no color is given, it falls back to the site color
    /// parsed from SiteSettings.SiteColor.
    /// </summary>
    static VFLabelBuilder CreateCommonLabel(
        VFPosition position,
        IVFMessage message,
        Color? cl = default(Color?), int fontSize = 20)
    {
        var label = new VFLabelBuilder();

        label.NameAndDepth = Depth.Label;
        label.Position = position;
        label.Message = message;
        label.Height = 200;
        label.Width = 400;
        label.Font = ResourceFont.MainFont;
        label.FontSize = fontSize;
        label.MaxLine = 4;
        
        if (!cl.HasValue)
        {
            label.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        }
        else
        {
            label.FontColor = cl.Value;
        }
        
        return label;
    }

    /// <summary>
    /// OK button factory. Width and height are applied only when greater than zero, so passing 0 or
    /// less leaves the builder's own size untouched.
    /// </summary>
    static VFButtonBuilder CreateCommonOKButton(
        VFPosition position, 
        IVFMessage message, 
        Action action = null, 
        IVFSprite sprite = null,
        int width = 130, 
        int height = 52)
    {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.OKButton;
        button.Sprite = sprite == null ? PopUpAtlas.ButtonPopupYes : sprite;
        button.Position = position;
        button.SE = ResourceSE.SE_01;

        // Adds the scale-up press effect when the GameObject is set up. `+=` keeps any earlier
        // setting delegates.
        button.AddSetting += gameObject =>
                             {
                                 ButtonUtility.PressedScaleUpEffect(gameObject);
                             };

        if (width > 0)
        {
            button.Width = width;
        }

        if (height > 0)
        {
            button.Height = height;
        }

        if (message != null)
        {
            // The text label is optional. The popups in this file pass null, so their OK and NG
            // buttons show the sprite alone.
            button.Children.Add(CreateButtonLabel(message));
        }

        if (action != null)
        {
            button.OnClick = button.OnClick + action;
        }

        return button;
    }

    /// <summary>
    /// NG counterpart of the OK factory, with the same size and label rules. The default sprite is
    /// ButtonPopupNO and the depth tag is NGButton.
    /// </summary>
    static VFButtonBuilder CreateCommonNGButton(
        VFPosition position, 
        IVFMessage message, 
        Action action = null,
        IVFSprite sprite = null,
        int width = 130, 
        int height = 52)
    {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.NGButton;
        button.Sprite = sprite == null ? PopUpAtlas.ButtonPopupNO : sprite;
        button.Position = position;
        button.SE = ResourceSE.SE_01;

        button.AddSetting += gameObject =>
                             {
                                 ButtonUtility.PressedScaleUpEffect(gameObject);
                             };

        if (width > 0)
        {
            button.Width = width;
        }

        if (height > 0)
        {
            button.Height = height;
        }

        if (message != null)
        {
            button.Children.Add(CreateButtonLabel(message));
        }

        if (action != null)
        {
            button.OnClick = button.OnClick + action;
        }

        return button;
    }

    /// <summary>
    /// Third button type. The defaults are 150 by 50 with the Back sprite, and it is tagged
    /// OtherButton.
    /// </summary>
    static VFButtonBuilder CreateCommonOtherButton(
        VFPosition position, 
        IVFMessage message, 
        Action action = null, 
        IVFSprite sprite = null, 
        int width = 150, 
        int height = 50)
    {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.OtherButton;
        button.Sprite = sprite == null ? PopUpAtlas.Back : sprite;
        button.Position = position;
        button.SE = ResourceSE.SE_01;

        button.AddSetting += gameObject =>
                             {
                                 ButtonUtility.PressedScaleUpEffect(gameObject);
                             };

        if (width > 0)
        {
            button.Width = width;
        }

        if (height > 0)
        {
            button.Height = height;
        }

        if (message != null)
        {
            button.Children.Add(CreateButtonLabel(message));
        }

        if (action != null)
        {
            button.OnClick = button.OnClick + action;
        }

        return button;
    }

    /// <summary>
    /// Centered child label for buttons, 300 wide, 50 tall and up to 2 lines. No font color is set
    /// here.
    /// </summary>
    static VFLabelBuilder CreateButtonLabel(IVFMessage message)
    {
        var label = new VFLabelBuilder();
        label.NameAndDepth = Depth.ButtonLabel;
        label.Height = 50;
        label.Width = 300;
        label.Message = message;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 20;
        label.MaxLine = 2;
        label.Position = new VFPosition(0f, 0f, 0);

        return label;
    }

    /// <summary>
    /// Close button. It plays SE_02 instead of SE_01, never sets a size and takes no text label.
    /// CreatePanel appends the close action to it like the other buttons.
    /// </summary>
    static VFButtonBuilder CreateCloseButton(
        VFPosition position, 
        IVFSprite sprite = null,
        Action action = null)
    {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.CloseButton;
        button.Sprite = sprite == null ? PopUpAtlas.Back : sprite;
        button.Position = position;
        button.SE = ResourceSE.SE_02;

        button.AddSetting += gameObject =>
                             {
                                 ButtonUtility.PressedScaleUpEffect(gameObject);
                             };

        if (action != null)
        {
            button.OnClick = button.OnClick + action;
        }

        return button;
    }

    /// <summary>
    /// Caution icon placed 82 above the background's center.
    /// </summary>
    static VFGameObjectBuilder CreateCautionIcon()
    {
        var icon = new VFGameObjectBuilder();
        icon.NameAndDepth = Depth.IconCaution;
        icon.Sprite = PopUpAtlas.IconCaution;
        icon.Position = new VFPosition(0f, 82f, 0f);

        return icon;
    }
    
    /// <summary>
    /// Same as CreateCommonLabel except for an 18 default font size. It shares the Label depth tag,
    /// so both body labels get the same depth.
    /// </summary>
    static VFLabelBuilder CreateCommonLabel2(
		VFPosition position,
		IVFMessage message, 
		Color? cl = default(Color?), int fontSize = 18)
	{
		var label = new VFLabelBuilder();

		label.NameAndDepth = Depth.Label;
		label.Position = position;
		label.Message = message;
		label.Height = 200;
		label.Width = 400;
		label.Font = ResourceFont.MainFont;
		label.FontSize = fontSize;
		label.MaxLine = 4;
		
		if (!cl.HasValue)
		{
			label.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		}
		else
		{
			label.FontColor = cl.Value;
		}
		
		return label;
	}
}
