/*
 * Describes a popup as a tree of builders: a panel holding an oversized mask and a background that
 * carries a scroll view with one body image and a close button. Create builds the tree with a null
 * argument. The close button and the panel share one captured flag, so a click makes the panel's
 * destroy check report true.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class OtokoZukanExplainBuildHelper {
    const int ScrollViewHeight = 618;
    const int ImageHeight = 1094;

    enum Depth {
        Mask,
        Background,
        Body,
        CloseButton,
    }

    public static void Create() {
        CreatePanel().Create(null);
    }

    static IVFGameObjectBuilder CreatePanel() {
        bool isExist = true;
        // Both the close action and the IsDestroy check below capture this local, which is how a
        // click on the button reaches the panel.
        Action close = () => isExist = false;
        var panelBuilder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.CommonPopup,
            Children = {
                CreateMask(),
                CreateBackground(close),
            },
        };
        panelBuilder.IsDestroy += () => !isExist;
        return panelBuilder;
    }

    static VFGameObjectBuilder CreateMask() {
        // Extends 100 units past the configured base width and height so the mask covers more than
        // the base screen area.
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100,
        };
        return builder;
    }

    static VFGameObjectBuilder CreateBackground(Action close) {
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new VFPosition(0f, 11f, 0f),
            Animation = new PopupAnimation(),
            Children = {
                CreateScrollViewBuilder(),
                CreateCloseButton(close),
            }
        };

        return builder;
    }

    static IVFGameObjectBuilder CreateScrollViewBuilder() {
        // The callback resets the UIScrollView on the game object it receives to its starting
        // position.
        var builder = new VFScrollViewBuilder(gameobject => {
            gameobject.GetComponent<UIScrollView>().ResetPosition();
        }) {
            // Both margins equal the image height of 1094, which is larger than the 618-unit view
            // height.
            NameAndDepth = PanelDepth.PopupControl,
            Width = 400,
            LocalPosition = new VFPosition(0f, -1f, 0f),
            Height = ScrollViewHeight,
            MarginTop = ImageHeight,
            MarginBottom = ImageHeight,
            DragEffect = UIScrollView.DragEffect.None,
            Children = {
                    CreateBodyImage(),
            }
        };

        return builder;
    }

    static VFGameObjectBuilder CreateBodyImage() {
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Body,
            Texture = OtokoZukanTexture.ZukanExplanationBackground,
            LocalPosition = new VFPosition(0f, -238f, 0f),
        };

        return builder;
    }

    static VFButtonBuilder CreateCloseButton(Action action) {
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.CloseButton,
            Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
            LocalPosition = new VFPosition(5f, -352f, 0f),
            SE = ResourceSE.SE_02,
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // The action passed in is the panel's close closure, so a click sets the shared flag that
        // ends the panel.
        builder.OnClick += action;

        return builder;
    }
}
