/*
 * Builds a yes/no confirmation popup for choosing a final chapter and creates it at once. Create
 * first builds the mask, background, message label and both buttons. CreatePanel then wires them
 * into one CommonPopup panel and adds a fixed notice label and a character sprite to the
 * background. Both buttons get the same close delegate, which clears a captured flag that the
 * panel's IsDestroy delegate reports, so either button dismisses the popup. Only the OK button
 * also runs the caller's onClick.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 最終章遷移確認ポップアップ生成クラス
/// </summary>
public static class EndSelectPopupBuildHelper
{
    /// <summary>
    /// Values rise in declaration order, so the character sits above the labels and below both
    /// buttons.
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        Label,
        Charm,
        OKButton,
        NGButton,
    }

    /// <summary>
    /// 最終章選択ボタンのポップアップ生成処理
    /// </summary>
    public static void Create(IVFMessage message, Action onClick)
    {
        // Arguments are evaluated left to right before CreatePanel runs, so CreateOKButton has
        // registered onClick before CreatePanel appends close. The OK button therefore calls
        // onClick first and close second.
        CreatePanel(CreateMask(), CreateBackground(), CreateMainLabel(message), CreateOKButton(onClick), CreateNGButton())
            .Create();
    }

    /// <summary>
    /// 背景と各ボタンをまとめたパネル生成クラスを作成して返す処理
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, IVFGameObjectBuilder mainLabel, VFButtonBuilder okButton, VFButtonBuilder ngButton)
    {
        // Starts true, and IsDestroy returns its negation, so the panel asks to be destroyed only
        // after a button has run close.
        bool isExist = true;

        Action close = delegate { isExist = false; };

        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;

        //マスク追加
        panelBuilder.Children.Add(mask);

        //背景追加
        panelBuilder.Children.Add(background);
        // Labels, buttons and character are children of the background rather than the panel, so
        // the positions given below are relative to it. This is possible because the background
        // comes in as a concrete VFGameObjectBuilder with Children.
        background.Children.Add(mainLabel);
        background.Children.Add(CreateSubLabel());

        //OKボタン追加
        okButton.OnClick += close;
        // The same close instance is attached to both buttons, so either click clears the one
        // shared flag.
        background.Children.Add(okButton);

        //NGボタン追加
        ngButton.OnClick += close;
        background.Children.Add(ngButton);

        //キャラ追加
        background.Children.Add(CreateCharmKnigtLeftBuilder());

        //マスクを消す処理
        panelBuilder.IsDestroy += delegate { return !isExist; };

        return panelBuilder;
    }

    /// <summary>
    /// マスク描画クラス生成処理
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.Mask;
        gameObjectBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
        gameObjectBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
        // 100 units larger than the configured base height and width.
        gameObjectBuilder.Height = VFSettingManager.Config.BaseHeight + 100;
        gameObjectBuilder.Width = VFSettingManager.Config.BaseWidth + 100;

        return gameObjectBuilder;
    }

    /// <summary>
    /// 背景生成処理
    /// </summary>
    private static VFGameObjectBuilder CreateBackground()
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.Background;
        gameObjectBuilder.Sprite = PopUpAtlas.BgPopupSmall;
        // A 400x272 box raised 50 units; every content element below is placed relative to it.
        gameObjectBuilder.LocalPosition = new VFPosition(0f, 050f, 0);
        gameObjectBuilder.Height = 272;
        gameObjectBuilder.Width = 400;
        gameObjectBuilder.Animation = new PopupAnimation();

        return gameObjectBuilder;
    }

    /// <summary>
    /// 確認メッセージラベル生成処理
    /// </summary>
    /// <param name="message">メッセージ</param>
    private static VFLabelBuilder CreateMainLabel(IVFMessage message)
    {
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        // Up to four lines of 22pt text in a 400x200 box, coloured from the hex string in
        // SiteSettings.SiteColor.
        labelBuilder.LocalPosition = new VFPosition(0f, 050f, 0f);
        labelBuilder.Message = message;
        labelBuilder.Height = 200;
        labelBuilder.Width = 400;
        labelBuilder.Font = ResourceFont.MainFont;
        labelBuilder.FontSize = 22;
        labelBuilder.MaxLine = 4;
        labelBuilder.FontColor = SiteSettings.SiteColor.HexToColor();

        return labelBuilder;
    }

    /// <summary>
    /// 補足ラベル生成処理
    /// </summary>
    private static VFLabelBuilder CreateSubLabel()
    {
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.LocalPosition = new VFPosition(0f, 005f, 0f);
        // Fixed notice text at Y 5, between the main label and the buttons at Y -50.
        labelBuilder.Message = Message.EndSelectAttention;
        labelBuilder.Height = 14;
        labelBuilder.Width = 400;
        labelBuilder.Font = ResourceFont.MainFont;
        labelBuilder.FontSize = 14;
        labelBuilder.Alignment = NGUIText.Alignment.Center;

        return labelBuilder;
    }

    /// <summary>
    /// OKボタン生成処理
    /// </summary>
    /// <param name="onClick">画面遷移処理</param>
    private static VFButtonBuilder CreateOKButton(Action onClick)
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.OKButton;
        buttonBuilder.Sprite = PopUpAtlas.ButtonPopupYes;
        // OK sits on the left at X -69 and NG on the right at X +74, both 130x52 at Y -50, so
        // their centres are 143 apart.
        buttonBuilder.LocalPosition = new VFPosition(Setting.ZERO_FLOAT - 69, Setting.ZERO_FLOAT - 50, 0f);
        buttonBuilder.Width = 130;
        buttonBuilder.Height = 52;
        buttonBuilder.SE = ResourceSE.SE_01;
        buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        buttonBuilder.OnClick += onClick;

        return buttonBuilder;
    }

    /// <summary>
    /// NGボタン生成処理
    /// </summary>
    private static VFButtonBuilder CreateNGButton()
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.NGButton;
        buttonBuilder.Sprite = PopUpAtlas.ButtonReselect;
        // The NG button has no action of its own; CreatePanel gives it only close, so it just
        // dismisses the popup.
        buttonBuilder.LocalPosition = new VFPosition(Setting.ZERO_FLOAT + 74, Setting.ZERO_FLOAT - 50, 0f);
        buttonBuilder.Width = 130;
        buttonBuilder.Height = 52;
        buttonBuilder.SE = ResourceSE.SE_02;
        buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return buttonBuilder;
    }

    /// <summary>
    /// チャームナイト左向き生成処理
    /// </summary>
    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        // The constructor callback receives the built GameObject and sets its UIWidget pivot to
        // Top, so the Y position 140 (154 - 14) places the sprite's top edge.
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder(gameObject =>
        {
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        });
        gameObjectBuilder.NameAndDepth = Depth.Charm;
        gameObjectBuilder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
        gameObjectBuilder.Position = new VFPosition(Setting.ZERO_FLOAT - 146.5f, 154f - 014f, 0f);
        gameObjectBuilder.Animation = new CharmLeftAnimation();

        return gameObjectBuilder;
    }
}
