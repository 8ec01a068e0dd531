/*
 * Assembles, but does not create, a pop-up panel. It holds a mask sized by ScreenUtil and a
 * background raised to y 26. The background carries three message labels, a caution icon, a
 * character sprite, an inquiry button and a sliced label base. CreatePanel returns the builder, so
 * the caller must call Create to show it. The inquiry button opens the inquiry web view pop-up
 * through HelpAndSettingBuildHelper.
 */
using LANNEZO.Core;
using UnityEngine;

public static class NoPlayPopUpBuildHelper
{
    public static IVFPanelBuilder CreatePanel()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;
        panelBuilder.Children.Add(CreateCommonMask());
        panelBuilder.Children.Add(CreatePopupBackground());
        return panelBuilder;
    }

    private static VFGameObjectBuilder CreateCommonMask()
    {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = PopUpAtlas.CommonMaskBackground;
        mask.LocalPosition = new VFPosition(0, 0, 0);
        // The mask takes its size from ScreenUtil's mask dimensions, while the children use fixed
        // sizes relative to the background.
        mask.Height = ScreenUtil.MaskHeight;
        mask.Width = ScreenUtil.MaskWidth;
        mask.SpriteType = UIBasicSprite.Type.Sliced;
        return mask;
    }

    private static VFGameObjectBuilder CreatePopupBackground()
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Sprite = PopUpAtlas.BgPopupMiddle;
        background.Position = new VFPosition(0, 26, 0);
        background.Animation = new PopupAnimation();
        // Labels run top to bottom: Label1 at y 100 in size 22, Label2 at 25 in size 18, and
        // Label3 at -86 in size 16.
        background.Children.Add(CreateLabel1());
        background.Children.Add(CreateLabel2());
        background.Children.Add(CreateLabel3());
        background.Children.Add(CreateCautionIcon());
        background.Children.Add(CreateCharmKnigtLeftBuilder());
        background.Children.Add(CreateInquiryButtonBuilder());
        // The label base, 296 by 152 and centred at y -115, spans y -191 to -39. That range
        // contains Label3 at -86 and the inquiry button at -147.
        background.Children.Add(CreateLabelBase());
        return background;
    }

    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(gameObject =>
        {
            UIWidget uiWidget = gameObject.GetComponent<UIWidget>();
            // The Top pivot makes Position (-146.5, 238) the sprite's top-centre rather than its
            // centre.
            uiWidget.pivot = UIWidget.Pivot.Top;
        });
        builder.NameAndDepth = Depth.Charm;
        builder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
        builder.Position = new VFPosition(-146.5f, 238, 0);
        builder.Animation = new CharmLeftAnimation();
        return builder;
    }

    private static VFGameObjectBuilder CreateCautionIcon()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        // This depth comes from PopupDepth rather than this class's own Depth enum.
        builder.NameAndDepth = PopupDepth.CautionIcon;
        builder.Sprite = PopUpAtlas.IconCaution;
        builder.LocalPosition = new VFPosition(0, 183, 0);
        return builder;
    }
    private static VFGameObjectBuilder CreateLabelBase()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.LabelBase;
        builder.Sprite = PopUpAtlas.NoPlayPopupLabelBase;
        builder.LocalPosition = new VFPosition(0, -115, 0);
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 296;
        builder.Height = 152;
        return builder;
    }

    private static VFLabelBuilder CreateLabel1()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        // All three labels share Depth.Label; they are distinguished only by position, size and
        // text.
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.TransferAfterNoPlay1;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.MaxLine = 8;
        builder.LocalPosition = new VFPosition(0, 100, 0);
        builder.Height = 60;
        builder.Width = 300;
        // Only the first label uses the site colour, converted from its hex string; the other two
        // are black.
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        return builder;
    }

    private static VFLabelBuilder CreateLabel2()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.TransferAfterNoPlay2;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.MaxLine = 8;
        builder.LocalPosition = new VFPosition(0, 25, 0);
        builder.Height = 75;
        builder.Width = 325;
        builder.FontColor = Color.black;
        return builder;
    }

    private static VFLabelBuilder CreateLabel3()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.TransferAfterNoPlay3;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.MaxLine = 8;
        builder.LocalPosition = new VFPosition(0, -86, 0);
        builder.Height = 80;
        builder.Width = 280;
        builder.FontColor = Color.black;
        return builder;
    }

    private static IVFGameObjectBuilder CreateInquiryButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = PopUpAtlas.NoPlayInquiryButton;
        builder.SE = ResourceSE.SE_01;
        builder.LocalPosition = new VFPosition(1.5f, -147, 0);
        // OnClick is assigned with =, replacing any earlier handler, while AddSetting uses += to
        // add the press effect.
        builder.OnClick = () => HelpAndSettingBuildHelper.CreateInquiryWebViewPopup();
        builder.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        return builder;
    }

    private enum Depth
    {
        Mask,
        Background,
        Title,
        LabelBase,
        Label,
        Button,
        Charm
    }

}
