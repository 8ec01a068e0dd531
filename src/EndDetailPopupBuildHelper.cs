/*
 * Builds a modal detail popup for a final chapter from an AchievementDto and creates it at once.
 * The outer panel holds a full-screen mask sprite and an inner popup panel. The inner panel holds
 * the animated large background, and the background holds the chapter's detail texture, a close
 * button and eight number labels. The labels form four rank columns (S, A, B, C) by two rows,
 * motedo above and milume below. The close button and the outer panel share one captured flag:
 * clicking close sets it, and the outer panel's IsDestroy delegate reports it. Every builder is
 * made fresh on each call, so no state carries over between popups.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class EndDetailPopupBuildHelper
{
    /// <summary>
    /// Declaration order gives ascending values, Mask = 0 up to Button = 4, and children hand these
    /// to NameAndDepth.
    /// </summary>
    private enum Depth
    {
        // マスクの深度
        Mask,
        // ポップアップ背景の深度
        Background,
        // 詳細のの深度
        Detail,
        // ラベルの深度
        Label,
        // ボタンの深度
        Button,
    }

    /// <summary>
    /// Column X offsets from Setting.ZERO_FLOAT, left to right S, A, B, C, with gaps of 92, 96 and
    /// 93 units. Both rows reuse these, so the two numbers of one rank line up vertically.
    /// </summary>
    private const float SRankPositionX = Setting.ZERO_FLOAT - 136f;
    private const float ARankPositionX = Setting.ZERO_FLOAT - 044f;
    private const float BRankPositionX = Setting.ZERO_FLOAT + 052f;
    private const float CRankPositionX = Setting.ZERO_FLOAT + 145f;
    /// <summary>
    /// Row Y positions: motedo labels sit 53 units above milume labels (177 against 124).
    /// </summary>
    private const float MotedoPositionY = 177f;
    private const float MilumePositionY = 124f;

    /// <summary>
    /// 最終章詳細ポップアップ生成処理
    /// </summary>
    public static void Create(AchievementDto dto)
    {
        // Create is called on the finished outer builder, so every child must already be attached;
        // no reference is kept for later.
        CreateMaskPanelBuilder(dto)
            .Create();
    }

    /// <summary>
    /// 背景と各ボタンをまとめたパネル生成クラスを作成して返す処理
    /// </summary>
    private static IVFPanelBuilder CreateMaskPanelBuilder(AchievementDto dto)
    {
        // The close delegate writes this flag and the IsDestroy delegate reads it through the
        // closure. It starts false, so the popup stays up until the close button is clicked.
        bool isDestroy = false;

        Action close = delegate { isDestroy = true; };

        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.PopupMask;

        // The mask lives in the outer panel (PanelDepth.PopupMask) and the popup content in a
        // child panel (PanelDepth.CommonPopup), so the two get separate panel depths.
        panelBuilder.Children.Add(CreateMaskBuilder());

        panelBuilder.Children.Add(CreatePanelBuilder(close, dto));

        // The panel queries this delegate to decide on destruction; it returns true only after
        // close has run.
        panelBuilder.IsDestroy += delegate { return isDestroy; };

        return panelBuilder;
    }

    /// <summary>
    /// マスク描画クラス生成処理
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // A sliced sprite, sized from ScreenUtil.MaskWidth and MaskHeight.
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.Mask;
        gameObjectBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
        gameObjectBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        gameObjectBuilder.Height = ScreenUtil.MaskHeight;
        gameObjectBuilder.Width = ScreenUtil.MaskWidth;

        return gameObjectBuilder;
    }

    /// <summary>
    /// 背景とボタンのパネル生成処理
    /// </summary>
    /// <param name="close">閉じるボタン用処理</param>
    /// <param name="dto">詳細内容</param>
    private static IVFPanelBuilder CreatePanelBuilder(Action close, AchievementDto dto)
    {
        // An extra panel layer whose only child is the background; close is passed through
        // untouched to reach the close button.
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;

        panelBuilder.Children.Add(CreatePopupBackgroundBuilder(close, dto));

        return panelBuilder;
    }

    /// <summary>
    /// 背景描画クラス生成処理
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder(Action close, AchievementDto dto)
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.Mask;
        gameObjectBuilder.Sprite = PopUpAtlas.BgPopupLarge;
        // PopupAnimation is set on the background only. The detail image, button and labels below
        // are its children, so their positions are relative to it.
        gameObjectBuilder.Animation = new PopupAnimation();

        // Children are added in this order: the detail image, the close button, then four motedo
        // and four milume labels in S, A, B, C order, each fed its own DTO field.
        gameObjectBuilder.Children.Add(CreateEndDetailBuilder(dto.EndDetail));

        gameObjectBuilder.Children.Add(CreateCloseButtonBuilder(close));

        gameObjectBuilder.Children.Add(CreateSRankMotedoBuilder(dto.SRankHurdleMotedo));

        gameObjectBuilder.Children.Add(CreateARankMotedoBuilder(dto.ARankHurdleMotedo));

        gameObjectBuilder.Children.Add(CreateBRankMotedoBuilder(dto.BRankHurdleMotedo));

        gameObjectBuilder.Children.Add(CreateCRankMotedoBuilder(dto.CRankHurdleMotedo));

        gameObjectBuilder.Children.Add(CreateSRankMilumeBuilder(dto.SRankHurdleMilume));

        gameObjectBuilder.Children.Add(CreateARankMilumeBuilder(dto.ARankHurdleMilume));

        gameObjectBuilder.Children.Add(CreateBRankMilumeBuilder(dto.BRankHurdleMilume));

        gameObjectBuilder.Children.Add(CreateCRankMilumeBuilder(dto.CRankHurdleMilume));

        return gameObjectBuilder;
    }

    /// <summary>
    /// 詳細画像生成処理
    /// </summary>
    /// <param name="texture">テクスチャ</param>
    private static IVFGameObjectBuilder CreateEndDetailBuilder(IVFTexture texture)
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.Detail;
        gameObjectBuilder.Texture = texture;

        return gameObjectBuilder;
    }

    /// <summary>
    ///閉じるボタン生成処理
    /// </summary>
    /// <param name="close">元画面遷移処理</param>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action close)
    {
        // Placed at (0, -360) under the content. close is appended to OnClick and only sets the
        // shared flag, so the popup goes away once the outer panel checks IsDestroy.
        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.Button;
        buttonBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
        buttonBuilder.Position = new VFPosition(0, -360, 0);
        buttonBuilder.OnClick += close;
        buttonBuilder.SE = ResourceSE.SE_02;
        buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return buttonBuilder;
    }

    /// <summary>
    /// Sランク難易度を生成
    /// </summary>
    /// <param name="motedo">モテ度値</param>
    private static IVFGameObjectBuilder CreateSRankMotedoBuilder(int motedo)
    {
        // Motedo row, S column. The int becomes text through ToString, so 1200 shows as 1200 and a
        // negative value keeps its minus sign. The 50x25 box at font size 16 is the same in all
        // eight labels.
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Message = new VFMessage(motedo.ToString());
        labelBuilder.FontSize = 16;

        labelBuilder.Position = new VFPosition(SRankPositionX, MotedoPositionY, 0f);
        labelBuilder.Height = 25;
        labelBuilder.Width = 50;

        return labelBuilder;

    }

    /// <summary>
    /// Aランク難易度を生成
    /// </summary>
    /// <param name="motedo">モテ度値</param>
    private static IVFGameObjectBuilder CreateARankMotedoBuilder(int motedo)
    {
        // Same as the S label, moved to the A column at ZERO_FLOAT - 44.
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Message = new VFMessage(motedo.ToString());
        labelBuilder.FontSize = 16;

        labelBuilder.Position = new VFPosition(ARankPositionX, MotedoPositionY, 0f);
        labelBuilder.Height = 25;
        labelBuilder.Width = 50;

        return labelBuilder;
    }
    
    /// <summary>
    /// Bランク難易度を生成
    /// </summary>
    /// <param name="motedo">モテ度値</param>
    private static IVFGameObjectBuilder CreateBRankMotedoBuilder(int motedo)
    {
        // B column, ZERO_FLOAT + 52.
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Message = new VFMessage(motedo.ToString());
        labelBuilder.FontSize = 16;

        labelBuilder.Position = new VFPosition(BRankPositionX, MotedoPositionY, 0f);
        labelBuilder.Height = 25;
        labelBuilder.Width = 50;

        return labelBuilder;
    }
    
    /// <summary>
    /// Cランク難易度を生成
    /// </summary>
    /// <param name="motedo">モテ度値</param>
    private static IVFGameObjectBuilder CreateCRankMotedoBuilder(int motedo)
    {
        // C column, ZERO_FLOAT + 145, the rightmost.
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Message = new VFMessage(motedo.ToString());
        labelBuilder.FontSize = 16;

        labelBuilder.Position = new VFPosition(CRankPositionX, MotedoPositionY, 0f);
        labelBuilder.Height = 25;
        labelBuilder.Width = 50;

        return labelBuilder;
    }

    /// <summary>
    /// Sランク要求ミルメを生成
    /// </summary>
    /// <param name="milume">ミルメ要求値</param>
    private static IVFGameObjectBuilder CreateSRankMilumeBuilder(int milume)
    {
        // Milume row, S column: same X as the S motedo label but Y 124, so it sits directly below
        // it.
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Message = new VFMessage(milume.ToString());
        labelBuilder.FontSize = 16;

        labelBuilder.Position = new VFPosition(SRankPositionX, MilumePositionY, 0f);
        labelBuilder.Height = 25;
        labelBuilder.Width = 50;

        return labelBuilder;

    }

    /// <summary>
    /// Aランク要求ミルメを生成
    /// </summary>
    /// <param name="milume">ミルメ要求値</param>
    private static IVFGameObjectBuilder CreateARankMilumeBuilder(int milume)
    {
        // A column on the milume row.
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Message = new VFMessage(milume.ToString());
        labelBuilder.FontSize = 16;

        labelBuilder.Position = new VFPosition(ARankPositionX, MilumePositionY, 0f);
        labelBuilder.Height = 25;
        labelBuilder.Width = 50;

        return labelBuilder;
    }

    /// <summary>
    /// Bランク要求ミルメを生成
    /// </summary>
    /// <param name="milume">ミルメ要求値</param>
    private static IVFGameObjectBuilder CreateBRankMilumeBuilder(int milume)
    {
        // B column on the milume row.
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Message = new VFMessage(milume.ToString());
        labelBuilder.FontSize = 16;

        labelBuilder.Position = new VFPosition(BRankPositionX, MilumePositionY, 0f);
        labelBuilder.Height = 25;
        labelBuilder.Width = 50;

        return labelBuilder;
    }

    /// <summary>
    /// Cランク要求ミルメを生成
    /// </summary>
    /// <param name="milume">ミルメ要求値</param>
    private static IVFGameObjectBuilder CreateCRankMilumeBuilder(int milume)
    {
        // C column on the milume row; these eight builders differ only in their X and Y constants
        // and the value shown.
        VFLabelBuilder labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Message = new VFMessage(milume.ToString());
        labelBuilder.FontSize = 16;

        labelBuilder.Position = new VFPosition(CRankPositionX, MilumePositionY, 0f);
        labelBuilder.Height = 25;
        labelBuilder.Width = 50;

        return labelBuilder;
    }
}
