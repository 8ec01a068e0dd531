/*
 * Shows a two-step confirmation. A replay-confirm popup has an OK button that opens a second,
 * prologue-start popup, which also shows the episode name; that popup's OK button finally runs the
 * caller's callback. Each step is its own panel with a mask and a textured background carrying a
 * charm sprite and OK and NG buttons. Each panel keeps a local flag that a close action clears and
 * that its IsDestroy check reads. NG on either step only closes that step, so the callback runs
 * only after both OKs.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリー選択画面確認クリエイター
/// </summary>
public static class EventStorySelectionAttentionBuildHelper {

    /// <summary>
    /// 奥行き
    /// </summary>
    private enum Depth {
        /// <summary>
        /// Values run 0 to 6 in declaration order and are used as NameAndDepth for each child. Both
        /// popup steps reuse the same values.
        /// </summary>
        Mask,
        Background,
        Charm,      // 小鉦
        EpisodeName,
        NGButton,
        OKButton,
        Label
    }

    /// <summary>
    /// 作成処理
    /// </summary>
    public static void Create(IVFMessage episodeName, Action callback)
    {
        // ビルダーの作成
        var builder = CreateReplayConfirmPanel(() =>
        {
            // Built lazily inside the first popup's OK action, so the second panel and its close
            // flag do not exist until the first step is confirmed.
            var builder2 = CreatePrologueStartPanel(episodeName, callback);
            builder2.Create();
        });
        // Only the replay panel is created up front.
        builder.Create();
    }

    /// <summary>
    /// リプレイ確認のパネル
    /// </summary>
    private static IVFGameObjectBuilder CreateReplayConfirmPanel(Action callback)
    {
        bool isExist = true;
        // Captured by the IsDestroy lambda below. Clearing isExist makes that lambda return true.
        Action close = () =>
        {
            isExist = false;
        };
        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children =
            {
                CreateMask(),
                CreateReplayConfirmBackground(EventStorySelectionAttentionAtlas.ReplayConfirm, callback, close)
            }
        };
        // Added with += after the initializer, so the panel's destroy check becomes the negation
        // of the local flag.
        panel.IsDestroy += () => !isExist;

        return panel;
    }

    /// <summary>
    /// プロローグスタート確認のパネル
    /// </summary>
    private static IVFGameObjectBuilder CreatePrologueStartPanel(IVFMessage episodeName, Action callback)
    {
        // Mirrors the replay panel but with its own flag, so closing one step never closes the
        // other.
        bool isExist = true;
        Action close = () =>
        {
            isExist = false;
        };
        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children =
            {
                CreateMask(),
                CreatePrologueStartBackground(EventStorySelectionAttentionAtlas.PrologueStart, callback, close, episodeName)
            }
        };
        panel.IsDestroy += () => !isExist;

        return panel;
    }

    /// <summary>
    /// エピソード名
    /// </summary>
    private static VFLabelBuilder CreateEpisodeName(IVFMessage episodeName)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.EpisodeName,
            Height = 22,
            Width = 400,
            FontSize = 22,
            FontColor = SiteSettings.SiteColorMain,
            Message = episodeName,
            LocalPosition = new VFPosition(0, 88, 0)
        };
    }

    /// <summary>
    /// マスク
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100, // ほんの少しマスクのサイズを大きくした(検索画面をマスクできなかった...)
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    /// <summary>
    /// リプレイ時のビルダー
    /// </summary>
    private static VFGameObjectBuilder CreateReplayConfirmBackground(IVFTexture texture, Action callback, Action close)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = texture,
            LocalPosition = new VFPosition(0, 26, 0),
            Animation = new PopupAnimation()
        };
        builder.Children.Add(CreateCharm());
        // callback + close builds a multicast delegate that runs in that order. For the replay
        // step, this means the prologue panel is created before this panel's flag is cleared.
        builder.Children.Add(CreateOKButton(callback + close));
        // NG gets only close, so cancelling skips the callback.
        builder.Children.Add(CreateNGButton(close));

        return builder;
    }

    /// <summary>
    /// プロローグスタート時のビルダー
    /// </summary>
    private static VFGameObjectBuilder CreatePrologueStartBackground(IVFTexture texture, Action callback, Action close, IVFMessage episodeName)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = texture,
            LocalPosition = new VFPosition(0, 26, 0),
            Animation = new PopupAnimation()
        };
        builder.Children.Add(CreateCharm());
        builder.Children.Add(CreateOKButton(callback + close));
        builder.Children.Add(CreateNGButton(close));
        // The episode name is the only child the replay background lacks. It sits 88 above the
        // background's origin in a label 400 wide and 22 high.
        builder.Children.Add(CreateEpisodeName(episodeName));

        return builder;
    }


    /// <summary>
    /// ラベル
    /// </summary>
    /// <returns>ラベル</returns>
    private static VFLabelBuilder CreateMessage(IVFMessage message, VFPosition position, int fontSize, int height = 100)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = position,
            Message = message,
            Width = 400,
            Height = height,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            Alignment = NGUIText.Alignment.Center,
            SpacingY = fontSize / 5
        };
    }

    /// <summary>
    /// 小鉦の作成
    /// </summary>
    private static VFGameObjectBuilder CreateCharm()
    {
        // The setup action sets the UIWidget pivot to Top, so the position (146.5, 238) is
        // measured from the sprite's top edge rather than its centre.
        return new VFGameObjectBuilder(gameObject =>
        {
            var uiWidget = gameObject.GetComponent<UIWidget>();
            uiWidget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = EventStorySelectionAttentionAtlas.Charm,
            Position = new VFPosition(146.5f, 238f, 0f),
            Animation = new CharmRightAnimation()
        };
    }

    /// <summary>
    /// はいボタンの作成
    /// </summary>
    private static VFButtonBuilder CreateOKButton(Action action)
    {
        // OK and NG share y -151 and the SE_01 sound; they sit at x -69 and x 74 respectively.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Sprite = EventStorySelectionAttentionAtlas.ButtonOK,
            Position = new VFPosition(-69f, -151f, 0f),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            OnClick = action
        };
    }

    /// <summary>
    /// いいえボタンの作成
    /// </summary>
    private static VFButtonBuilder CreateNGButton(Action action)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.NGButton,
            Sprite = EventStorySelectionAttentionAtlas.ButtonNG,
            Position = new VFPosition(74f, -151f, 0f),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_01,
            OnClick = action
        };
    }
}
