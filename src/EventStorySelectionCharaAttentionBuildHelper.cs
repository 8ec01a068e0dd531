/*
 * Shows a single confirmation popup with a caller-supplied message, a fixed note label, a left
 * charm, an OK button and a reselect (NG) button. Create builds each child first and hands them to
 * CreatePanel, which places them under the background and appends a close action to both buttons.
 * OK runs the caller's onClick and then closes; NG only closes. The panel's IsDestroy reads a
 * local flag that close clears.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリー選択画面確認クリエイター
/// </summary>
public static class EventStorySelectionCharaAttentionBuildHelper {

    /// <summary>
    /// 奥行き
    /// </summary>
    private enum Depth {
        /// <summary>
        /// Values run 0 to 5 in declaration order. The main and sub labels both use Label.
        /// </summary>
        Mask,
        Background,
        Label,
        Charm,
        OKButton,
        NGButton
    }

    /// <summary>
    /// 作成処理
    /// </summary>
    /// <param name="message">メッセージ</param>
    /// <param name="onClick">OKボタン押下後の処理</param>
    public static void Create(IVFMessage message, Action onClick)
    {
        // Built before the panel so that CreatePanel can wire the buttons and attach them to the
        // background it receives.
        var mask = CreateMask();
        var background = CreateBackground();
        var mainLabel = CreateMainLabel(message);
        var okButton = CreateOKButton(onClick);
        var ngButton = CreateNGButton();

        // ビルダーの作成
        CreatePanel(mask, background, mainLabel, okButton, ngButton).Create();
    }

    /// <summary>
    /// パネル
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, IVFGameObjectBuilder mainLabel, VFButtonBuilder okButton, VFButtonBuilder ngButton)
    {
        bool isExist = true;
        Action close = () =>
        {
            isExist = false;
        };
        // The background goes into the panel before its own children are added. The additions
        // below still reach it because they reference the same builder object.
        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children =
            {
                mask,
                background
            }
        };
        background.Children.Add(mainLabel);
        background.Children.Add(CreateSubLabel());
        // Because of += after creation, onClick runs first and close second. NG starts with no
        // OnClick, so close is its only action.
        okButton.OnClick += close;
        background.Children.Add(okButton);
        ngButton.OnClick += close;
        background.Children.Add(ngButton);
        background.Children.Add(CreateCharmKnigtLeftBuilder());
        // Returns true once either button has cleared isExist.
        panel.IsDestroy += () => !isExist;

        return panel;
    }

    /// <summary>
    /// マスク
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = VFSettingManager.Config.BaseHeight + 100, // ほんの少しマスクのサイズを大きくした(検索画面をマスクできなかった...)
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    /// <summary>
    /// バックグラウンド
    /// </summary>
    private static VFGameObjectBuilder CreateBackground()
    {
        // A 400 by 272 sprite raised by 50. The labels and buttons use LocalPosition, so their
        // offsets are relative to this background.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0, 50, 0f),
            Height = 272,
            Width = 400,
            Animation = new PopupAnimation()
        };
    }

    /// <summary>
    /// メインラベル
    /// </summary>
    private static VFLabelBuilder CreateMainLabel(IVFMessage message)
    {
        // Shows up to 4 lines at font size 22 in a 200-high box. The color comes from converting
        // the site's hex color string.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(0, 50, 0f),
            Message = message,
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 4,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }

    /// <summary>
    /// サブラベル
    /// </summary>
    private static VFLabelBuilder CreateSubLabel()
    {
        // A fixed, centred note 14 high below the main label. Its message does not depend on the
        // caller's text.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(0, 5, 0f),
            Message = Message.EndSelectAttention,
            Height = 14,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = 14,
            Alignment = NGUIText.Alignment.Center
        };
    }

    /// <summary>
    /// OKボタン
    /// </summary>
    private static VFButtonBuilder CreateOKButton(Action onClick)
    {
        // Both buttons are 130 by 52 at y -50, with OK at x -69 and NG at x 74. OK plays SE_01 and
        // NG plays SE_02.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Sprite = PopUpAtlas.ButtonPopupYes,
            LocalPosition = new VFPosition(-69f, -50f, 0f),
            Width = 130,
            Height = 52,
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = onClick
        };
    }

    /// <summary>
    /// NGボタン
    /// </summary>
    private static VFButtonBuilder CreateNGButton()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.NGButton,
            Sprite = PopUpAtlas.ButtonReselect,
            LocalPosition = new VFPosition(74f, -50f, 0f),
            Width = 130,
            Height = 52,
            SE = ResourceSE.SE_02,
            AddSetting = ButtonUtility.PressedScaleUpEffect
        };
    }

    /// <summary>
    /// 飾り小鉦左
    /// </summary>
    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        // The pivot is set to Top in the setup action, so the position (-146.5, 140) is measured
        // from the sprite's top edge.
        return new VFGameObjectBuilder(gameObject =>
        {
            var uiWidget = gameObject.GetComponent<UIWidget>();
            uiWidget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 140f, 0f),
            Animation = new CharmLeftAnimation()
        };
    }
}
