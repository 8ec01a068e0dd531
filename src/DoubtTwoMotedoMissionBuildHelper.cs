/*
 * Shows the mission-clear popup for Doubt Two and then plays the clear animation. The popup entry
 * point assembles a mask, a small background with a charm and a title, and an OK button through
 * CreatePanel. Clicking OK closes that panel and calls ClearAnimation. ClearAnimation builds a
 * separate panel holding the clear prefab and a full-display mask, and marks the mission scene for
 * destruction. That panel lives until the static AnimationDestroyFlag is set, which the prefab's
 * animation-end handler does before resuming the story.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtTwoMotedoMissionBuildHelper
{
    private enum Depth
    {
        Mask = 0,           // マスク
        Background = 1,     // ポップアップのベース背景
        Charm = 2,          // キャラ画像,
        Title = 3,          // テキスト
        OKButton = 4,       // 解除ボタン
        AnimationPrefab = 5,
        AnimationMask = 6,
    };

    /// <summary>
    /// Shared static state: every clear-animation panel reads this one flag. It is reset to false
    /// when such a panel is built and set true when its animation ends.
    /// </summary>
    public static bool AnimationDestroyFlag = false;

    /// <summary>
    /// 【疑惑２のもてどみ解答クリアポップアップ】生成
    /// </summary>
    public static void CreateDoubtTwoMotedoMissionClearPopup(bool isFromAppealTime = false)
    {
        // The background is built with height 272 and width 400. The title sits at y 90 in the
        // site colour at size 22, and the OK button is 240 by 58 with the mission popup sprite.
        CreatePanel(
            mask: CreateCommonMask(),
            background: CreateCommonBackground(272, 400),
            title: CreateTitleLabel(new VFPosition(0, 90), Message.MotedoMissionClear, StringUtil.HexToColor(SiteSettings.SiteColor), 22),
            okButton: CreateCommonOKButton(new VFPosition(6, 7), () =>
            {
                // When reached from appeal time, the appeal-time result panel is flagged for
                // destruction before the clear animation is built.
                if (isFromAppealTime)
                {
                    AppealTimeResultBuildHelper.IsDestroy = true;
                }
                ClearAnimation();
            }, MotedoMissionAtlas.PopupButton, 240, 58)
        ).Create();
    }

    /// <summary>
    /// クリア演出のシーケンス
    /// </summary>
    public static void ClearAnimation()
    {
        CreateClearAnimationMaskPanelBuilder().Create();
        // The scene flag is set only after Create, so the clear panel already exists when the
        // mission scene is marked for destruction.
        DoubtTwoMotedoMissionScene.SceneDestroyFlag = true;
    }

    /// <summary>
    /// 土台となるパネルを生成
    /// </summary>
    /// <param name="mask">マスク</param>
    /// <param name="background">ポップアップベース背景</param>
    /// <param name="title">タイトルラベル</param>
    /// <param name="okButton">ok押下ボタン</param>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, VFLabelBuilder title = null, VFButtonBuilder okButton = null, Action callback = null)
    {
        var isExist = true;
        Action Close = () => { isExist = false; };

        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.CommonPopup,
        };
        
        // Mask and background go directly under the panel, while title and OK button are attached
        // under the background, so they are placed relative to it.
        if (mask != null)
            builder.Children.Add(mask);

        if (background != null)
            builder.Children.Add(background);
        if (title != null)
            background.Children.Add(title);
        if (okButton != null)
        {
            // Close is appended after any handler added in CreateCommonOKButton, and multicast
            // delegates run in subscription order. For the clear popup, the OK action therefore
            // runs first and the panel is flagged to go afterwards.
            okButton.OnClick += Close;
            background.Children.Add(okButton);
        }
        // Runs after the background is destroyed; the clear popup passes no callback.
        if (callback != null)
            background.AfterDestroy += callback;
        // Same pattern as elsewhere: the panel ends once Close has cleared the captured isExist.
        builder.IsDestroy += () => !isExist;
        return builder;
    }

    /// <summary>
    /// マスク表示
    /// </summary>
    private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = StorySeekGuideAtlas.Mask,
            LocalPosition = new VFPosition(0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
        return builder;
    }

    /// <summary>
    /// ベースになる背景表示
    /// </summary>
    private static VFGameObjectBuilder CreateCommonBackground(int height, int width)
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0, 50),
            Height = height,
            Width = width,
            Animation = new PopupAnimation()
        };
        builder.Children.Add(CreateCharmBuilder());
        return builder;
    }

    /// <summary>
    /// タイトル表示
    /// </summary>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, Color cl = new Color(), int fontSize = 28)
    {
        var builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.Title,
            Position = position,
            Message = StringUtil.AddBoldTags(message),
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            Style = FontStyle.Normal,
            MaxLine = 3,
            FontColor = cl
        };
        return builder;
    }

    /// <summary>
    /// OKボタンを表示（大きい、ボタン専用）
    /// </summary>
    private static VFButtonBuilder CreateCommonOKButton(VFPosition position, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.OKButton,
            Sprite = sprite ?? PopUpAtlas.Back,
            Position = position,
            SE = ResourceSE.SE_01
        };
        // A width or height of zero or less leaves the builder's own size untouched; 150 by 50
        // applies only when the caller omits both.
        if (width > 0) builder.Width = width;
        if (height > 0) builder.Height = height;
        if (action != null)
            builder.OnClick += action;
        return builder;
    }

    // チャーム左
    private static IVFGameObjectBuilder CreateCharmBuilder()
    {
        // The callback receives the created object and sets its widget pivot to Top, so the
        // position (-146.5, 140) places the charm's top edge rather than its centre.
        var builder = new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 140),
            Animation = new CharmLeftAnimation()
        };
        return builder;
    }

    /// <summary>
    /// クリア演出マスクのパネルビルダー
    /// </summary>
    private static IVFPanelBuilder CreateClearAnimationMaskPanelBuilder()
    {
        // Reset before building, so a flag left true by an earlier clear animation does not end
        // this new panel immediately.
        AnimationDestroyFlag = false;

        var panelBuilder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter,
            Position = new VFPosition(0, 0)
        };
        // The prefab is added first, then a nested panel that carries the full-display mask.
        panelBuilder.Children.Add(CreateClearPrefabBuilder());
        panelBuilder.Children.Add(CreateAnimationMaskPanel());
        // The panel ends when the animation-end handler in CreateClearPrefabBuilder sets the flag.
        panelBuilder.IsDestroy += () => AnimationDestroyFlag;
        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateClearPrefabBuilder()
    {
        var prefabBuilder = new VFPrefabBuilder(gameObject =>
        {
            // プレハブの全てのアニメーションが終了したとき
            var animationController = gameObject.GetComponentInChildren<VFAnimationController>();
            // Subscribed before the coroutine is started, so the end event is already wired when
            // playback begins.
            animationController.OnAnimationEnd += () =>
            {
                SessionManager.Story.IsShowIndicator = false;
                SessionManager.Story.IsShowIndicator = true;
                DoubtTwoMotedoMissionScene.IsStartAnimationEnd = false;
                // Setting the flag ends the panel built in CreateClearAnimationMaskPanelBuilder,
                // and then the story is resumed.
                AnimationDestroyFlag = true;
                StoryManager.ContinueStory();
            };
            var animation = gameObject.GetComponentInChildren<Animation>();
            // The coroutine runs on the scene controller rather than on the prefab object.
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        })
        {
            // UpdateScale always returns Vector3.one, so the prefab is shown at unit scale.
            Prefab = new DoubtTwoMotedoMissionClearPrefab(),
            NameAndDepth = Depth.AnimationPrefab,
            UpdateScale = () => Vector3.one,
        };
        return prefabBuilder;
    }

    private static IVFPanelBuilder CreateAnimationMaskPanel()
    {
        var panelBuilder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.EffectMask,
            Position = new VFPosition(0, 0)
        };
        panelBuilder.Children.Add(CreateAnimationMaskBuilder());
        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateAnimationMaskBuilder()
    {
        // The mask covers the full display; the float sizes are cast to int, dropping any
        // fraction.
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.AnimationMask,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth
        };
        return builder;
    }

    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        // Playback starts 0.1 seconds after the coroutine begins and plays the component's default
        // clip by its name.
        yield return new WaitForSeconds(0.1f);
        animation.Play(animation.clip.name);
    }
}
