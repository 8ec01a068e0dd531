/*
 * Builds a character-switch popup as a tree of builders and shows it. The tree is a panel holding
 * a full-screen mask and a background, and the background holds a close button, a scroll view, a
 * base texture and a header. The scroll view gets one tappable nameplate row per entry in
 * charaList. The close button and every row share one close action. That action sets a flag
 * captured in CreatePanelBuilder, and the panel's IsDestroy check reads the same flag.
 */
using UnityEngine;
using LANNEZO.Core;
using System;
using System.Collections.Generic;

/// <summary>
/// マッチング キャラ切替ポップアップ生成用ヘルパークラス
/// </summary>
public static class MatchingCharaSelectPopupBuildHelper {
    /// <summary>
    /// Each member's position sets the value given to NameAndDepth, from Mask = 0 to CloseButton =
    /// 7. Reordering the members changes the depth each element receives.
    /// </summary>
    private enum Depth {
        Mask,
        Background,
        ScrollViewParent,
        PopupBase,
        Header,
        Tranparent,
        CharaNameplate,
        CloseButton,
    }

    /// <summary>
    /// Row i is centred at TopPositionY - SpaceY * i. For example, rows 0, 1 and 2 sit at y = 225,
    /// 145 and 65.
    /// </summary>
    private const float TopPositionY = 225;
    private const float SpaceY = 80;

    /// <summary>
    /// The select callback runs when a nameplate is tapped, and the popup closes right after it.
    /// </summary>
    public static void Create(IList<MatchingCharaDto> charaList, Action<MatchingCharaDto> select) {
        CreatePanelBuilder(charaList, select).Create(null);
    }

    // パネル含む
    static IVFGameObjectBuilder CreatePanelBuilder(IList<MatchingCharaDto> charaList, Action<MatchingCharaDto> select) {
        // This local is shared by two closures. The close lambda passed down the tree sets it, and
        // the IsDestroy handler returns it, so tapping any close path makes the panel report true.
        bool isDestroy = false;

        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;

        panelBuilder.Children.Add(CreateMaskBuilder());
        // The close action is created here as a lambda and passed through every builder below,
        // down to each row button and the close button.
        panelBuilder.Children.Add(CreateBackgroundBuilder(charaList, () => isDestroy = true, select));

        panelBuilder.IsDestroy += () => isDestroy;
        return panelBuilder;
    }

    // マスク
    static IVFGameObjectBuilder CreateMaskBuilder() {
        VFGameObjectBuilder maskBuilder = new VFGameObjectBuilder();
        maskBuilder.NameAndDepth = Depth.Mask;
        maskBuilder.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
        maskBuilder.Height = ScreenUtil.MaskHeight;
        maskBuilder.Width = ScreenUtil.MaskWidth;
        return maskBuilder;
    }

    // ポップアップ背景
    static IVFGameObjectBuilder CreateBackgroundBuilder(IList<MatchingCharaDto> charaList, Action close, Action<MatchingCharaDto> select) {
        VFGameObjectBuilder backgroundBuilder = new VFGameObjectBuilder();
        backgroundBuilder.NameAndDepth = Depth.Background;
        backgroundBuilder.Sprite = PopUpAtlas.BgPopupLarge;
        // The children's positions are relative to this background, which is offset 11 units
        // upward.
        backgroundBuilder.LocalPosition = new VFPosition(0, 11f, 0);
        backgroundBuilder.Animation = new PopupAnimation();

        // 子要素
        backgroundBuilder.Children.Add(CreateCloseButtonBuilder(close));
        // Children are added in this order, but their depth comes from their own Depth or panel
        // value.
        backgroundBuilder.Children.Add(CreateScrollViewParentBuilder(charaList, close, select));
        backgroundBuilder.Children.Add(CreatePopupBaseBuilder());
        backgroundBuilder.Children.Add(CreateHeaderBuilder());

        return backgroundBuilder;
    }

    // ベース
    static IVFGameObjectBuilder CreatePopupBaseBuilder() {
        VFGameObjectBuilder popupBaseBuilder = new VFGameObjectBuilder();
        popupBaseBuilder.NameAndDepth = Depth.PopupBase;
        popupBaseBuilder.Texture = MatchingTexture.GradeListPopup;
        return popupBaseBuilder;
    }

    // スクロールビュー 親
    static IVFGameObjectBuilder CreateScrollViewParentBuilder(
        IList<MatchingCharaDto> charaList,
        Action close,
        Action<MatchingCharaDto> select
    ) {
        VFGameObjectBuilder parentBuilder = new VFGameObjectBuilder();
        parentBuilder.LocalPosition = new VFPosition(0, -43f, 0);
        parentBuilder.NameAndDepth = Depth.ScrollViewParent;

        // 子要素
        parentBuilder.Children.Add(CreateScrollViewBuilder(charaList, close, select));

        return parentBuilder;
    }

    // スクロールビュー
    static IVFGameObjectBuilder CreateScrollViewBuilder(
        IList<MatchingCharaDto> charaList,
        Action close,
        Action<MatchingCharaDto> select
    ) {
        VFScrollViewBuilder scrollViewBuilder = new VFScrollViewBuilder();
        // The scroll view uses the PanelDepth.PopupControl panel depth rather than a Depth member.
        scrollViewBuilder.NameAndDepth = PanelDepth.PopupControl;
        scrollViewBuilder.Width = 400;
        scrollViewBuilder.Height = 533;
        scrollViewBuilder.DragEffect = UIScrollView.DragEffect.None;
        // DragEffect None stops bouncing past the edges, and DisableDragIfFits turns off dragging
        // when all rows fit in the 533-unit height. An empty list adds no rows and leaves an empty
        // view.
        scrollViewBuilder.DisableDragIfFits = true;

        // スクロールビュー内
        for (int i = 0; i < charaList.Count; i++) {
            // Rows are laid out top to bottom in list order, with no limit on their count. Later
            // rows go further negative in y and are reached by scrolling.
            scrollViewBuilder.Children.Add(
                CreateColliderBuilder(charaList[i], TopPositionY - SpaceY * i, close, select)
            );
        }

        return scrollViewBuilder;
    }

    // 当たり判定
    static IVFGameObjectBuilder CreateColliderBuilder(
        MatchingCharaDto chara,
        float positionY,
        Action close,
        Action<MatchingCharaDto> select
    ) {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Tranparent;
        // The 80-unit height matches SpaceY, so neighbouring rows touch without gap or overlap.
        builder.Height = 80;
        builder.Width = 400;
        builder.LocalPosition = new VFPosition(0, positionY, 0);

        builder.Children.Add(
            CreateCharaButtonBuilder(chara, close, select)
        );

        return builder;
    }

    // ヘッダー
    static IVFGameObjectBuilder CreateHeaderBuilder() {
        VFGameObjectBuilder headerBuilder = new VFGameObjectBuilder();
        headerBuilder.NameAndDepth = Depth.Header;
        headerBuilder.Texture = MatchingTexture.CharaSelectHeader;
        headerBuilder.LocalPosition = new VFPosition(0, +264.5f, 0);
        return headerBuilder;
    }

    // ボタン
    static IVFGameObjectBuilder CreateCharaButtonBuilder(
        MatchingCharaDto chara,
        Action close,
        Action<MatchingCharaDto> select
    ) {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CharaNameplate;
        builder.Texture = chara.CharaNameplate;
        builder.SE = ResourceSE.SE_01;
        // UIDragScrollView forwards drags that start on the button to the enclosing scroll view,
        // so the list can still be scrolled by dragging a nameplate.
        builder.AddSetting += (gameObject => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
            gameObject.AddComponent<UIDragScrollView>();
        });
        builder.OnClick += () => {
            // The chara is captured per row. select runs before close, so the caller gets the
            // choice before the close flag is set.
            select(chara);
            close();
        };
        return builder;
    }

    // ウィンドウ閉じるボタン
    static IVFGameObjectBuilder CreateCloseButtonBuilder(Action close) {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.LocalPosition = new VFPosition(5f, -352, 0);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_02;
        // This button only closes the popup and never calls select.
        builder.OnClick += close;
        return builder;
    }

}
