/*
 * Shows a beginner set sale popup that records when it was shown and then builds itself as a tree
 * of builders. Create stores the current Unix time in MyPagePrefs before anything is built. It
 * then hands the panel builder from CreatePanel to Create. The panel holds a full-screen mask and
 * a background, and the background nests a second textured layer that carries the close button.
 * Pressing that button clears a flag shared through closures, which the panel's destroy check
 * reads.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public class BeginnerSetSalePopup : IMyPagePopup
{
    public void Create(Action afterClosePopup)
    {
        // The timestamp is written as a string before the panel exists, so it is recorded even if
        // building the panel later fails.
        MyPagePrefs.ShowedBeginnerSetSalePopupDateAndTime = TimeUtil.GetUnixTime().ToString();
        this.CreatePanel(afterClosePopup).Create(null);
    }

    private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        bool isExist = true;
        // The close button and the panel's IsDestroy check share isExist: the button sets it to
        // false, and from then on IsDestroy reports true.
        Action close = (() => { isExist = false; });
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.MyPagePopup;
        panel.Children.Add(this.CreateMask());
        panel.Children.Add(this.CreateBackgroundBuilder(close));
        panel.IsDestroy += (() => !isExist);
        // The caller's callback runs through AfterDestroy, so code waiting on this popup is tied
        // to the panel's destruction rather than to the click itself.
        panel.AfterDestroy += (() => afterClosePopup());
        return panel;
    }

    private IVFGameObjectBuilder CreateMask()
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

    //背景
    private IVFGameObjectBuilder CreateBackgroundBuilder(Action close)
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Texture = MyPageTexture.BeginnerSetSalePopupBackground;
        background.Sprite = PopUpAtlas.BgPopupLarge;
        background.Position = new VFPosition(2f, 36f, 0f);
        background.Animation = new PopupAnimation();
        background.Children.Add(this.CreaBackground(close));
        return background;
    }

    private IVFGameObjectBuilder CreaBackground(Action close)
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        // This inner layer takes the CloseButton depth value, the same as the button it contains.
        background.NameAndDepth = Depth.CloseButton;
        background.Texture = MyPageTexture.BeginnerSetSalePopupBackground;
        background.LocalPosition = new VFPosition(0f, 0f, 0f);
        background.Children.Add(this.CreateCloseButton(close));
        return background;
    }

    private VFButtonBuilder CreateCloseButton(Action closeEvent)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = Depth.CloseButton;
        button.Sprite = PopUpAtlas.ButtonPopupClose;
        button.LocalPosition = new VFPosition(5f, -365f, 0f);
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
        Label,
        CloseButton
    }
}
