/*
 * Shows a popup with a downloaded picture and three one-line labels built from the four string
 * properties, which must be set before Create because the builders read them right away. Create
 * turns the back key off and builds a panel holding a full-screen mask and a framed background;
 * the frame holds the picture (which carries the labels) and a close button. Clicking close clears
 * a flag captured in a closure and turns the back key back on. The panel's IsDestroy check then
 * reports true, and its AfterDestroy runs the caller's afterClosePopup.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public class EventEntryFeverPopup : IMyPagePopup
{
    /// <summary>
    /// Declaration order gives Mask 0, Background 1, Label 2, CloseButton 3. Both background
    /// builders share Background and all three labels share Label, but they sit at different levels
    /// of the tree.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Label,
        CloseButton
    }

    /// <summary>
    /// Each label shows its string after NGUI's [b] bold tag. A change made after Create does not
    /// reach a popup that is already open.
    /// </summary>
    public string EntryFeverMotedoGetRate { get; set; }

    public string EntryFeverTermLimitDate { get; set; }

    public string EntryFeverTermText { get; set; }

    public string EntryFeverPopupImage { get; set; }

    public void Create(Action afterClosePopup)
    {
        // The back key is turned off as the popup opens, and on again when it closes.
        VFSceneManager.IsBackKeyEnabled = false;
        // afterClosePopup is not called here; it is handed to the panel's AfterDestroy.
        CreatePanel(afterClosePopup).Create(null);
    }


    private VFGameObjectBuilder CreateMask()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);
        // The mask is centred and sized from ScreenUtil's mask dimensions. Its sliced sprite
        // stretches to that size.
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        return builder;
    }
    private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        // isExist starts true and is shared by the close delegate and the IsDestroy check. Once
        // close sets it to false, IsDestroy reports true.
        bool isExist = true;

        Action close = delegate()
         {
             isExist = false;
             // This pairs with Create turning the back key off. In the shown code, close runs only
             // from the close button.
             VFSceneManager.IsBackKeyEnabled = true;
         };

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MyPagePopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground(close));

        builder.IsDestroy += delegate()
        {
            return isExist == false;
        };
        builder.AfterDestroy += afterClosePopup;
        return builder;
    }

    private VFGameObjectBuilder CreateBackgroundImage()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        // The texture is looked up by the EntryFeverPopupImage name. The labels are its children,
        // so they follow its position and animation.
        builder.Texture = new DlTexture(EntryFeverPopupImage);
        builder.Position = new VFPosition(0.0f, 16f, 0f);
        builder.Animation = new PopupAnimation();
        builder.Children.Add(this.CreateFeverLimitLabel());
        builder.Children.Add(this.CreateFeverTermLabel());
        builder.Children.Add(this.CreateFeverRateLabel());
        return builder;
    }

    private VFButtonBuilder CreateCloseButton(Action closeEvent)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5f, -352f, 0f);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += closeEvent;
        return builder;
    }


    private VFLabelBuilder CreateFeverTermLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(7f, 233f, 0f);
        builder.Message = new VFMessage("[b]"+EntryFeverTermText);
        builder.Height = 80;
        builder.Width = 250;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 30;
        builder.MaxLine = 1;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = StringUtil.HexToColor("#FB6EBD");
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = StringUtil.HexToColor("#AEAEAE");
        // The shadow distance is set on the built UILabel through AddSetting. The other two labels
        // do the same, and the rate label uses a larger offset.
        builder.AddSetting += delegate(GameObject gameObject)
        {
            UILabel uLabel = gameObject.GetComponent<UILabel>();
            uLabel.effectDistance = new Vector2(1.5f, 1.5f);
        };
        return builder;
    }
    private VFLabelBuilder CreateFeverLimitLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(42.60f, 42.0f, 0f);
        builder.Message = new VFMessage("[b]" + EntryFeverTermLimitDate);
        builder.Height = 80;
        builder.Width = 250;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.MaxLine = 1;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = StringUtil.HexToColor("#AEAEAE");
        builder.AddSetting += delegate(GameObject gameObject)
        {
            UILabel uLabel = gameObject.GetComponent<UILabel>();
            uLabel.effectDistance = new Vector2(1.5f, 1.5f);
        };
        return builder;
    }
    private VFLabelBuilder CreateFeverRateLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(-94f, -45.0f, 0f);
        builder.Message = new VFMessage("[b]" + EntryFeverMotedoGetRate);
        builder.Height = 80;
        builder.Width = 250;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 62;
        builder.MaxLine = 1;
        // This is the only right-aligned label and the largest (62, against 30 and 24), so the
        // rate value ends at a fixed right edge.
        builder.Alignment = NGUIText.Alignment.Right;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = StringUtil.HexToColor("#FFBEDE");
        builder.AddSetting += delegate(GameObject gameObject)
        {
            UILabel uLabel = gameObject.GetComponent<UILabel>();
            uLabel.effectDistance = new Vector2(2f, 3.2f);
        };
        return builder;
    }
    private VFGameObjectBuilder CreateBackground(Action close)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.LocalPosition = new VFPosition(0f, 16f, 0f);
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.Animation = new PopupAnimation();
        builder.Children.Add(this.CreateBackgroundImage());
        builder.Children.Add(this.CreateCloseButton(close));
        return builder;
    }

}
