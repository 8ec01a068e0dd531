/*
 * Shows a popup over a rank background texture, with one bold number label for each rank found in
 * the given dictionary. Create builds a panel that holds a mask and a background. The background
 * carries the rank image, a close button and the labels. As in the plain rank popup, a local flag
 * captured by both the close action and the panel's IsDestroy predicate lets a click on the button
 * close the panel.
 */
using System;

using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class EventEndRankPopupBuildHelper {
    public static void Create(IDictionary<AchievementRank, int> dic) {
        CreatePanelBuilder(dic).Create();
    }

    private static IVFGameObjectBuilder CreatePanelBuilder(IDictionary<AchievementRank, int> dic) {
        // The close action sets isExist, and the panel's IsDestroy predicate reads it, so the
        // popup lives until the button is clicked.
        bool isExist = false;
        Action close = () => {
            isExist = true;
        };
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground(close, dic));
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

    static VFGameObjectBuilder CreateBackground(Action close, IDictionary<AchievementRank, int> dic) {
        var builder = new VFGameObjectBuilder();
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.NameAndDepth = Depth.Background;
        builder.LocalPosition = new VFPosition(0f, 16f, 0f);
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateRankBackground());
        builder.Children.Add(CreateCloseButton(close));
        // The dictionary decides which rows get a number. Keys outside S, A, B and C add nothing,
        // and a rank that is absent leaves its row blank. For example, {S: 500, B: 200} adds
        // "[b]500" at y 85 and "[b]200" at y -120, and nothing for A or C.
        foreach (var hurdle in dic) {
            switch (hurdle.Key) {
                case AchievementRank.S:
                    // Only the S row uses the site's main color. The other three ranks share one
                    // fixed hex color.
                    builder.Children.Add(CreateHurdleLabelBuilder(hurdle.Value, SiteSettings.SiteColorMain, 85));
                    break;
                case AchievementRank.A:
                    builder.Children.Add(CreateHurdleLabelBuilder(hurdle.Value, StringUtil.HexToColor("#474747"), -14));
                    break;
                case AchievementRank.B:
                    builder.Children.Add(CreateHurdleLabelBuilder(hurdle.Value, StringUtil.HexToColor("#474747"), -120));
                    break;
                case AchievementRank.C:
                    builder.Children.Add(CreateHurdleLabelBuilder(hurdle.Value, StringUtil.HexToColor("#474747"), -222));
                    break;
            }
        }

        return builder;
    }

    static VFGameObjectBuilder CreateRankBackground() {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.EventRank;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        builder.Animation = new PopupAnimation();
        builder.HasBoxCollider = false;
        builder.Texture = EventRankTexture.PopupBase;
        return builder;
    }

    /// <summary>
    /// Each label is a 50 by 40 box at x -28, with only its Y position varying by rank. The "[b]"
    /// prefix is the NGUI bold tag, so the value is shown bold.
    /// </summary>
    static IVFGameObjectBuilder CreateHurdleLabelBuilder(int hurdle, Color fontColor, float posY) {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage("[b]" + hurdle);
        builder.Width = 50;
        builder.Height = 40;
        builder.FontSize = 40;
        builder.FontColor = fontColor;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Position = new VFPosition(-28, posY, 0);
        return builder;
    } 

    static VFButtonBuilder CreateCloseButton(Action close) {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.LocalPosition = new VFPosition(5f, -367f, 0f);
        builder.SE = ResourceSE.SE_02;
        // This passes the method group directly. It behaves the same as the lambda form in the
        // other rank popup.
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += close;
        return builder;
    }

    /// <summary>
    /// The order here differs from the other rank popup, because CloseButton comes before
    /// EventRank. The values given to NameAndDepth change with that order.
    /// </summary>
    enum Depth {
        Mask,
        Background,
        CloseButton,
        EventRank,
        Label
    }
}
