/*
 * Shows an early clear popup with a deadline text, a hurdle number and an icon, all taken from
 * properties the caller sets beforehand. Create stores the current Unix time in MyPagePrefs and
 * builds the panel at once. The panel holds a full-screen mask and an animated background. The
 * background's children are two labels, the icon and a close button. Closing works through a local
 * flag that the close button clears and the panel's IsDestroy check reads. AfterDestroy forwards
 * to the callback given to Create.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public class EarlyClearPopup : IMyPagePopup
{
    /// <summary>
    /// These three values are read only while the builders are made inside Create, so setting them
    /// afterwards does not change a popup already built.
    /// </summary>
    public string EarlyClearDeadline { get; set; }
    public int EarlyClearHurdleMilume { get; set; }
    public IVFTexture EarlyClearDoubtIcon { get; set; }

    public void Create(Action afterClosePopup)
    {
        MyPagePrefs.ShowedEarlyClearPopupDateAndTime = TimeUtil.GetUnixTime().ToString();
        this.CreatePanel(afterClosePopup).Create(null);
    }

    private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        bool isExist = true;
        // Captured by the close button's OnClick; once it runs, isExist is false and the panel's
        // IsDestroy check returns true.
        Action close = (() => { isExist = false; });
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.MyPagePopup;
        panel.Children.Add(this.CreateMask());
        panel.Children.Add(this.CreateBackground(close));
        panel.IsDestroy += (() => !isExist);
        panel.AfterDestroy += (() => afterClosePopup());
        return panel;
    }

    private VFGameObjectBuilder CreateMask()
    {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = PopUpAtlas.CommonMaskBackground;
        mask.SpriteType = UIBasicSprite.Type.Sliced;
        mask.LocalPosition = new VFPosition(VFPositionType.Center, null, 0f);
        mask.Height = ScreenUtil.MaskHeight;
        mask.Width = ScreenUtil.MaskWidth;
        return mask;
    }

    private VFGameObjectBuilder CreateBackground(Action close)
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Texture = MyPageTexture.EarlyClearPopup;
        background.Position = new VFPosition(0f, 11f, 0f);
        background.Animation = new PopupAnimation();
        // The labels, close button and icon are added as children of the background, so they are
        // positioned within it and share its PopupAnimation.
        background.Children.Add(this.CreateDeadlineLabel());
        background.Children.Add(this.CreateCloseButton(close));
        background.Children.Add(this.CreateDoubtIconBuilder());
        background.Children.Add(this.CreateHurdleMilumeLabel());
        return background;
    }

    private VFLabelBuilder CreateDeadlineLabel()
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.Position = new VFPosition(-76f, 134f, 0f);
        // The prefix is NGUI markup: a hex colour tag followed by [b] for bold, put in front of
        // the raw deadline string.
        label.Message = new VFMessage("[e3007e][b]" + this.EarlyClearDeadline);
        label.Height = 100;
        label.Width = 200;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 22;
        label.MaxLine = 1;
        label.Alignment = NGUIText.Alignment.Center;
        return label;
    }

    private IVFGameObjectBuilder CreateDoubtIconBuilder()
    {
        VFGameObjectBuilder icon = new VFGameObjectBuilder();
        icon.NameAndDepth = Depth.Icon;
        // The texture is whatever the caller assigned; the builder receives it as is.
        icon.Texture = this.EarlyClearDoubtIcon;
        icon.Position = new VFPosition(-151f, 271f, 0f);

        return icon;
    }

    private VFLabelBuilder CreateHurdleMilumeLabel()
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.Position = new VFPosition(-117f, -5f, 0f);
        // The integer is converted with ToString, so no digit grouping or padding is added before
        // the colour and bold tags.
        label.Message = new VFMessage("[e3007e][b]" + this.EarlyClearHurdleMilume.ToString());
        label.Height = 100;
        label.Width = 150;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 30;
        label.MaxLine = 1;
        label.Alignment = NGUIText.Alignment.Center;
        return label;
    }

    private VFButtonBuilder CreateCloseButton(Action closeEvent)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = Depth.CloseButton;
        button.Sprite = PopUpAtlas.ButtonPopupClose;
        button.Position = new VFPosition(5f, -352f, 0f);
        button.SE = ResourceSE.SE_02;
        button.AddSetting += delegate (GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        button.OnClick += closeEvent;
        return button;
    }

    private enum Depth
    {
        Mask = 0,
        Background = 1,
        Icon = 2,
        Label = 3,
        CloseButton = 4
    }
}
