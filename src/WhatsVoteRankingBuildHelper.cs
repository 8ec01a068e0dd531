/*
 * Builds a scrollable explanation popup for the vote ranking: a mask, and a textured background
 * holding a scroll view with one tall body image, a charm and a close button. The close button's
 * action clears a local flag captured by the panel, which then reports itself destroyable.
 */
using LANNEZO.Core;
using System;
using UnityEngine;

public static class WhatsVoteRankingBuildHelper {
    private const int ScrollViewHeight = 535;
    private const int ImageHeight = 832;
    private enum Depth {
        Mask,
        Background,
        Body,
        Charm,
        CloseButton,
    }
    public static void Create() {
        CreatePanel().Create();
    }
    private static IVFGameObjectBuilder CreatePanel() {
        bool isExist = true;
        Action close = () => {
            isExist = false;
        };
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.CommonPopup;
        panel.Children.Add(CreateMask());
        panel.Children.Add(CreateBackground(close));
        panel.IsDestroy += () => !isExist;
        return panel;
    }
    private static IVFGameObjectBuilder CreateMask() {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
        // Made 100 units taller and wider than the configured base resolution.
        mask.Height = VFSettingManager.Config.BaseHeight + 100;
        mask.Width = VFSettingManager.Config.BaseWidth + 100;
        return mask;
    }
    private static IVFGameObjectBuilder CreateBackground(Action close) {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Texture = VoteRankingTexture.PopupBase;
        background.LocalPosition = new VFPosition(0, 11, 0);
        background.Animation = new PopupAnimation();
        background.Children.Add(CreateScrollViewBuilder());
        background.Children.Add(CreateCloseButton(close));
        background.Children.Add(CreateCharmBuilder());
        return background;
    }
    /// <summary>
    /// Shows a 328 by 535 window onto the body image; top and bottom margins both equal the 832
    /// image height, and the drag effect is off.
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollViewBuilder() {
        VFScrollViewBuilder scrollView = new VFScrollViewBuilder();
        // Takes its depth from the shared panel depths rather than this file's Depth enum.
        scrollView.NameAndDepth = PanelDepth.PopupControl;
        scrollView.Width = 328;
        scrollView.LocalPosition = new VFPosition(5, 1);
        scrollView.Height = ScrollViewHeight;
        scrollView.MarginTop = ImageHeight;
        scrollView.MarginBottom = ImageHeight;
        scrollView.DragEffect = UIScrollView.DragEffect.None;
        scrollView.Children.Add(CreateBodyImage());
        return scrollView;
    }
    private static IVFGameObjectBuilder CreateBodyImage() {
        VFGameObjectBuilder bodyImage = new VFGameObjectBuilder();
        bodyImage.NameAndDepth = Depth.Body;
        bodyImage.Texture = VoteRankingTexture.WhatsVoteRankingPopup;
        // Offset 148.5 downward inside the scroll view.
        bodyImage.LocalPosition = new VFPosition(0, -148.5f, 0);
        return bodyImage;
    }
    private static IVFGameObjectBuilder CreateCharmBuilder() {
        // The pivot is set to Top on creation, so LocalPosition places the charm by its top edge.
        VFGameObjectBuilder charm = new VFGameObjectBuilder(gameObject => {
            UIWidget w = gameObject.GetComponent<UIWidget>();
            w.pivot = UIWidget.Pivot.Top;
        });
        charm.NameAndDepth = Depth.Charm;
        charm.Texture = VoteRankingTexture.Charm;
        charm.LocalPosition = new VFPosition(143, 245);
        charm.Animation = new CharmRightAnimation();
        return charm;
    }
    private static IVFGameObjectBuilder CreateCloseButton(Action action) {
        VFButtonBuilder closeButton = new VFButtonBuilder();
        closeButton.NameAndDepth = Depth.CloseButton;
        closeButton.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
        // Placed 312 below the background's origin, with a scale-up effect while pressed and SE_02
        // on click.
        closeButton.LocalPosition = new VFPosition(5f, -312f);
        closeButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        closeButton.SE = ResourceSE.SE_02;
        // Clicking runs the close action from CreatePanel, flipping isExist so IsDestroy returns
        // true.
        closeButton.OnClick += action;
        return closeButton;
    }
}
