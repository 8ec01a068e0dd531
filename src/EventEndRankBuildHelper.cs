/*
 * Shows a popup that displays a given texture as an event rank image, over a full-screen mask and
 * with a close button. Create builds a panel whose children are the mask and a background, and the
 * background holds the rank image and the close button. The close button's click action and the
 * panel's IsDestroy predicate share one captured local flag. A click sets that flag, and the next
 * IsDestroy check reports true, so the popup closes without the helper keeping any reference to
 * it.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public static class EventEndRankBuildHelper {
    public static void Create(IVFTexture texture) {
        CreatePanelBuilder(texture).Create();
    }

    private static IVFGameObjectBuilder CreatePanelBuilder(IVFTexture texture) {
        // The lambda captures isExist and so does the IsDestroy predicate below, so the flag is
        // shared state between them. Here true means the panel should be destroyed.
        bool isExist = false;
        Action close = () => {
            isExist = true;
        };
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground(close, texture));
        builder.IsDestroy += () => isExist;
        return builder;
    }

    static VFGameObjectBuilder CreateMask() {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.LocalPosition = new VFPosition(VFPositionType.Center, null, 0);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        return builder;
    }

    static VFGameObjectBuilder CreateBackground(Action close, IVFTexture texture) {
        var builder = new VFGameObjectBuilder();
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.NameAndDepth = Depth.Background;
        builder.LocalPosition = new VFPosition(0f, 16f, 0f);
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateRankBackground(texture));
        builder.Children.Add(CreateCloseButton(close));
        return builder;
    }

    static VFGameObjectBuilder CreateRankBackground(IVFTexture texture) {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.EventRank;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        builder.Animation = new PopupAnimation();
        builder.HasBoxCollider = false;
        builder.Texture = texture;
        // The supplied texture is always drawn at a fixed 405 by 620, whatever size the texture
        // itself has.
        builder.Width = 405;
        builder.Height = 620;
        return builder;
    }

    static VFButtonBuilder CreateCloseButton(Action close) {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.LocalPosition = new VFPosition(5f, -367f, 0f);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += gameObject => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += close;
        return builder;
    }

    /// <summary>
    /// These values are passed to NameAndDepth for each child. Mask comes first and CloseButton
    /// last.
    /// </summary>
    enum Depth {
        Mask,
        Background,
        EventRank,
        CloseButton,
    }
}
