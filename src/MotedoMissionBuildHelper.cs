/*
 * Builds the mission-clear popup and the full-screen clear animation that follows it. Pressing the
 * popup's button runs the caller's action, which starts the animation, and also marks the popup
 * closed. The popup's lifetime rests on a captured local flag and the animation's on the public
 * static flag below. The animation panel stays until the prefab's animation controller reports the
 * end, then the flag is raised and the story resumes.
 */
using LANNEZO.Core;
using System;
using UnityEngine;

public static class MotedoMissionBuildHelper {
    /// <summary>
    /// Read by the animation panel's destroy check; reset to false each time that panel is built
    /// and set to true when the clear animation ends.
    /// </summary>
    public static bool AnimationDestroyFlag = false;

    private enum Depth {
        Mask,
        Background,
        Charm,
        Title,
        OKButton,
        AnimationPrefab,
        AnimationMask,
    }

    /// <summary>
    /// The popup is 272 high and 400 wide, because CreateCommonBackground takes height first. When
    /// opened from the appeal-time result, a click also sets that screen's destroy flag before the
    /// clear animation starts.
    /// </summary>
    public static void CreateMotedoMissionClearPopup(bool isFromAppealTime = false) {
        CreatePanel(
            CreateCommonMask(),
            CreateCommonBackground(272, 400),
            CreateTitleLabel(new VFPosition(0, 90), Message.MotedoMissionClear, StringUtil.HexToColor(SiteSettings.SiteColor), 22),
            CreateCommonOKButton(new VFPosition(6, 7),
                                 action: () => {
                                     if (isFromAppealTime) {
                                         AppealTimeResultBuildHelper.IsDestroy = true;
                                     }
                                     ClearAnimation();
                                 },
                                 sprite: MotedoMissionAtlas.PopupButton,
                                 width: 240,
                                 height: 58)
        ).Create();
    }

    public static void ClearAnimation(){
        CreateClearAnimationMaskPanelBuilder().Create();
        // Set right after the animation panel is built, so the scene is flagged while the
        // animation is still playing; the panel itself lasts until AnimationDestroyFlag turns
        // true.
        MotedoMissionScene.SceneDestroyFlag = true;
    }

    /// <summary>
    /// Title, OK button and callback are all attached to background, so background must be non-null
    /// whenever any of them is passed. The close action is appended to the OK button's click
    /// handlers after any action it already has, so one click runs that action and makes IsDestroy
    /// report true.
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, VFLabelBuilder title = null, VFButtonBuilder okButton = null, Action callback = null) {
        bool isExist = true;
        Action close = () => {
            isExist = false;
        };
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.CommonPopup;
        if (mask != null) {
            panel.Children.Add(mask);
        }
        if (background != null) {
            panel.Children.Add(background);
        }
        if (title != null) {
            background.Children.Add(title);
        }
        if (okButton != null) {
            okButton.OnClick += close;
            background.Children.Add(okButton);
        }
        if (callback != null) {
            background.AfterDestroy += callback;
        }
        panel.IsDestroy += () => !isExist;
        return panel;
    }

    private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null) {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = StorySeekGuideAtlas.Mask;
        mask.LocalPosition = new VFPosition(0f, 0f);
        // Sized from the screen helper rather than the base resolution and drawn sliced so the
        // sprite stretches to that size.
        mask.Height = ScreenUtil.MaskHeight;
        mask.Width = ScreenUtil.MaskWidth;
        mask.SpriteType = UIBasicSprite.Type.Sliced;
        return mask;
    }
    private static VFGameObjectBuilder CreateCommonBackground(int height, int width) {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Sprite = PopUpAtlas.BgPopupSmall;
        background.LocalPosition = new VFPosition(0, 50);
        background.Height = height;
        background.Width = width;
        background.Animation = new PopupAnimation();
        background.Children.Add(CreateCharmBuilder());
        return background;
    }
    /// <summary>
    /// The message is wrapped in bold tags and laid out in a 400 by 200 box of at most three lines;
    /// leaving cl out gives default(Color), whose components are all zero.
    /// </summary>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, Color cl = default(Color), int fontSize = 28) {
        VFLabelBuilder title = new VFLabelBuilder();
        title.NameAndDepth = Depth.Title;
        title.Position = position;
        title.Message = StringUtil.AddBoldTags(message);
        title.Height = 200;
        title.Width = 400;
        title.Font = ResourceFont.MainFont;
        title.FontSize = fontSize;
        title.Style = FontStyle.Normal;
        title.MaxLine = 3;
        title.FontColor = cl;
        return title;
    }
    private static VFButtonBuilder CreateCommonOKButton(VFPosition position, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50) {
        VFButtonBuilder okButton = new VFButtonBuilder();
        okButton.NameAndDepth = Depth.OKButton;
        okButton.Sprite = sprite ?? PopUpAtlas.Back;
        okButton.Position = position;
        // Zero or negative sizes keep the builder's own default; the clear popup passes 240 by 58.
        if (width > 0) {
            okButton.Width = width;
        }
        if (height > 0) {
            okButton.Height = height;
        }
        okButton.SE = ResourceSE.SE_01;
        if (action != null) {
            okButton.OnClick += action;
        }
        return okButton;
    }
    private static IVFGameObjectBuilder CreateCharmBuilder() {
        // The callback runs on the created object and switches its widget pivot to Top.
        VFGameObjectBuilder charm = new VFGameObjectBuilder(gameObject => {
            UIWidget w = gameObject.GetComponent<UIWidget>();
            w.pivot = UIWidget.Pivot.Top;
        });
        charm.NameAndDepth = Depth.Charm;
        charm.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
        charm.Position = new VFPosition(-146.5f, 140f);
        //anchorはtopにしているので、上下のどちらかを調整する必要はない。
        charm.Animation = new CharmLeftAnimation();
        return charm;
    }
    private static IVFPanelBuilder CreateClearAnimationMaskPanelBuilder() {
        // Reset here so a flag left true by an earlier animation does not make the new panel
        // report destroyable at once.
        AnimationDestroyFlag = false;
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter;
        panel.Position = new VFPosition(0,0,0);
        panel.Children.Add(CreateClearPrefabBuilder());
        // The mask sits in its own panel at the effect-mask depth, apart from the depth of the
        // panel holding the prefab.
        panel.Children.Add(CreateAnimationMaskPanel());
        panel.IsDestroy += () => AnimationDestroyFlag;
        return panel;
    }
    private static IVFGameObjectBuilder CreateClearPrefabBuilder() {
        VFPrefabBuilder effect = new VFPrefabBuilder(gameObject => {
            VFAnimationController animationController = gameObject.GetComponentInChildren<VFAnimationController>();
            // On animation end the indicator flag is written false then true, the start-animation
            // flag is cleared, AnimationDestroyFlag lets the outer panel report destroyable, and
            // the story is resumed.
            animationController.OnAnimationEnd += () => {
                SessionManager.Story.IsShowIndicator = false;
                SessionManager.Story.IsShowIndicator = true;
                MotedoMissionScene.IsStartAnimationEnd = false;
                AnimationDestroyFlag = true;
                StoryManager.ContinueStory();
            };
            var animation = gameObject.GetComponentInChildren<Animation>();
            // Playback is started by a coroutine on the scene controller, so it begins about 0.1 s
            // after the prefab is created.
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        });
        var effectPrefab = new MotedoMissionClearPrefab();
        effect.Prefab = effectPrefab;
        effect.NameAndDepth = Depth.AnimationPrefab;
        effect.UpdateScale += () => Vector3.one;
        return effect;
    }
    private static IVFPanelBuilder CreateAnimationMaskPanel() {
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.EffectMask;
        panel.Position = new VFPosition(0,0,0);
        panel.Children.Add(CreateAnimationMaskBuilder());
        return panel;
    }
    private static IVFGameObjectBuilder CreateAnimationMaskBuilder() {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.AnimationMask;
        // Display sizes are truncated to int, e.g. 1136.8 becomes 1136; this mask has no sprite
        // assigned.
        mask.Height = (int)ScreenUtil.DisplayHeight;
        mask.Width = (int)ScreenUtil.DisplayWidth;
        return mask;
    }
    private static System.Collections.IEnumerator AnimationCoroutine(Animation animation) {
        // Plays the Animation's default clip, looked up by its name.
        yield return new WaitForSeconds(0.1f);
        animation.Play(animation.clip.name);
    }
}
