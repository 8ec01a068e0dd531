/*
 * Builds the maintenance pop-up as a tree of builders. A panel holds a mask sized to the
 * configured base width and height, plus a background sprite whose children are a title, two
 * message labels, an attention note, an OK button and a character sprite. Nothing appears until
 * CreatePopup calls Create on the assembled panel. MaintenanceEndDate is static state read while
 * the top label is assembled, so it must be set before CreatePopup. Pressing OK moves to the Init
 * scene.
 */
using LANNEZO.Core;
using UnityEngine;

public static class MaintenancePopUpBuildHelper
{
    /// <summary>
    /// Copied into the top label's text during each CreatePopup, so assigning it afterwards does
    /// not change a pop-up already built.
    /// </summary>
    public static string MaintenanceEndDate = string.Empty;

    public static void CreatePopup()
    {
        // CreatePanel only assembles builders; the single Create call on the returned panel builds
        // the whole tree, children included.
        CreatePanel().Create();
    }

    private static IVFGameObjectBuilder CreatePanel()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.MaintenancePopup;
        panelBuilder.Children.Add(CreateCommonMask());
        panelBuilder.Children.Add(CreateLargeBackground());
        return panelBuilder;
    }

    private static VFGameObjectBuilder CreateCommonMask()
    {
        VFGameObjectBuilder backButtonMask = new VFGameObjectBuilder();
        backButtonMask.NameAndDepth = Depth.Mask;
        backButtonMask.LocalPosition = new VFPosition(0, 0, 0);
        // Taking both sizes from the configured base resolution makes the mask span the layout
        // area rather than the device screen.
        backButtonMask.Height = VFSettingManager.Config.BaseHeight;
        backButtonMask.Width = VFSettingManager.Config.BaseWidth;
        backButtonMask.SpriteType = UIBasicSprite.Type.Sliced;
        return backButtonMask;
    }

    private static VFGameObjectBuilder CreateLargeBackground()
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Sprite = PopUpAtlas.BgPopupMiddle;
        background.Animation = new PopupAnimation();
        // The children form a vertical column through the background centre: title at y 200, top
        // label at 100, attention note at 8, bottom label at -50 and the OK button at -172, with
        // the labels 300 wide.
        background.Children.Add(CreateMainteTitleLabel());
        background.Children.Add(CreateMainteLabelTop());
        background.Children.Add(CreateMainteLabelBottom());
        background.Children.Add(CreateLabelAttention());
        background.Children.Add(CreateOKButton());
        background.Children.Add(CreateCharmKnigtLeftBuilder());
        return background;
    }

    private static VFLabelBuilder CreateMainteTitleLabel()
    {
        VFLabelBuilder bonusLabel = new VFLabelBuilder();
        bonusLabel.NameAndDepth = Depth.Title;
        bonusLabel.Message = Message.MaintenanceTitle;
        // The site colour is stored as a hex string and converted here, so the title follows the
        // site setting rather than a fixed colour.
        bonusLabel.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        bonusLabel.Font = ResourceFont.MainFont;
        bonusLabel.FontSize = 16;
        bonusLabel.Width = 300;
        bonusLabel.LocalPosition = new VFPosition(0, 200, 0);
        return bonusLabel;
    }

    private static VFLabelBuilder CreateMainteLabelTop()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.LabelTop;
        // The end date follows the maintenance text after one blank line, prefixed by the [b] bold
        // tag and the hex colour tag 009999. Since neither tag is closed, the styling runs to the
        // end of the string, covering the whole date.
        builder.Message = new VFMessage(Message.MaintenanceTop.Message + "\n\n[b][009999]" + MaintenanceEndDate);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        // MaxLine 11 caps the wrapped text, which must hold the message, the blank line and the
        // date at size 18.
        builder.MaxLine = 11;
        builder.LocalPosition = new VFPosition(0, 100, 0);
        builder.Width = 300;
        builder.Height = 300;
        return builder;
    }

    private static VFLabelBuilder CreateLabelAttention()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.LabelAttention;
        builder.Message = Message.MaintenanceAttention;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 12;
        // The attention note is held to one line in 12-point text, the smallest font in the
        // pop-up.
        builder.MaxLine = 1;
        builder.LocalPosition = new VFPosition(0, 8, 0);
        builder.Width = 300;
        builder.Height = 300;
        return builder;
    }

    private static VFLabelBuilder CreateMainteLabelBottom()
    {
        VFLabelBuilder signLabel = new VFLabelBuilder();
        signLabel.NameAndDepth = Depth.LabelBottom;
        signLabel.Message = Message.MaintenanceBottom;
        signLabel.Font = ResourceFont.MainFont;
        signLabel.FontSize = 18;
        signLabel.MaxLine = 4;
        signLabel.LocalPosition = new VFPosition(0, -50, 0);
        signLabel.Width = 300;
        signLabel.Height = 300;
        return signLabel;
    }

    private static VFButtonBuilder CreateOKButton()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.OKButton;
        builder.Sprite = PopUpAtlas.ButtonPopupOK;
        builder.Position = new VFPosition(0, -172, 0);
        builder.SE = ResourceSE.SE_01;
        // AddSetting receives the created button GameObject and attaches the pressed scale-up
        // effect to it.
        builder.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // Clicking OK leaves for the Init scene through Scene.Init.Move.
        builder.OnClick += () => Scene.Init.Move();

        return builder;
    }

    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        // The callback runs on the created GameObject and sets its UIWidget pivot to Top. As a
        // result, Position (-146.5, 210) places the sprite's top-centre rather than its centre.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(gameObject =>
        {
            UIWidget uiWidget = gameObject.GetComponent<UIWidget>();
            uiWidget.pivot = UIWidget.Pivot.Top;
        });
        builder.NameAndDepth = Depth.CharmKnigtLeft;
        builder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
        builder.Position = new VFPosition(-146.5f, 210, 0);
        builder.Animation = new CharmLeftAnimation();
        return builder;
    }

    private enum Depth
    {
        Mask,
        Background,
        Title,
        LabelTop,
        LabelBottom,
        OKButton,
        ButtonLabel,
        LabelAttention,
        CharmKnigtLeft
    }

}
