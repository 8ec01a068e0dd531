/*
 * Builds the popup that explains event ranking: a mask, a popup base holding a scrolling
 * explanation image, a close button and a charm. Create builds the panel at once. Closing works
 * through a captured flag that starts true, is set false by the close button, and is negated by
 * IsDestroy. The textures come from EventRankingTexture, and the mask and button sprites come from
 * StoryMapDoubtEndExplainAtlas.
 */
using LANNEZO.Core;

/// <summary>
/// what's ランキング画面作成ヘルパー
/// </summary>
public static class WhatsEventRankingBuildHelper
{
    /// <summary>スクロールビュー領域の大きさ</summary>
    private const int ScrollViewHeight = 535;

    /// <summary>下ボタンとの画像幅</summary>
    private const int ImageHeight = 950;

    /// <summary>表示名と深度の列挙型</summary>
    private enum Depth
    {
        /// <summary>マスク</summary>
        Mask,

        /// <summary>背景</summary>
        Background,

        /// <summary>Body</summary>
        Body,

        /// <summary>チャーム</summary>
        Charm,

        /// <summary>閉じるボタン</summary>
        CloseButton
    }

	/// <summary>
    /// 画面作成
    /// </summary>
    public static void Create()
    {
        CreatePanel().Create();
    }

    /// <summary>
    /// パネル作成
    /// </summary>
    /// <returns>作成パネル</returns>
    private static IVFGameObjectBuilder CreatePanel()
    {
        // This flag works the opposite way to the achievement helpers. isExist starts true, close
        // sets it false, and IsDestroy returns !isExist, so IsDestroy still becomes true only
        // after the button is pressed.
        bool isExist = true;
        System.Action close = () => isExist = false;

        var panel = new VFPanelBuilder(); panel.NameAndDepth = PanelDepth.CommonPopup;
		panel.Children.Add(CreateMask());
        panel.Children.Add(CreateBackground(close));
        panel.IsDestroy += () => !isExist;

        return panel;
    }

    /// <summary>
    /// マスクオブジェクト定義
    /// </summary>
    /// <returns>マスクオブジェクト</returns>
    private static IVFGameObjectBuilder CreateMask()
    {
        // The mask is 100 units larger than the configured base size in each direction. For
        // example, a 640 by 1136 base gives 740 by 1236.
        var mask = new VFGameObjectBuilder(); mask.NameAndDepth = Depth.Mask;
        mask.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
        mask.Height = VFSettingManager.Config.BaseHeight + 100;
        mask.Width = VFSettingManager.Config.BaseWidth + 100;

        return mask;
    }

    /// <summary>
    /// 背景オブジェクト定義
    /// </summary>
    /// <param name="close">閉じる処理</param>
    /// <returns>背景オブジェクト</returns>
    private static IVFGameObjectBuilder CreateBackground(System.Action close)
    {
        var background = new VFGameObjectBuilder(); background.NameAndDepth = Depth.Background;
        background.Texture = EventRankingTexture.PopupBase;
        background.LocalPosition = new VFPosition(0, 11);
        background.Animation = new PopupAnimation();
        background.Children.Add(CreateScrollViewBuilder());
        background.Children.Add(CreateCloseButton(close));
        background.Children.Add(CreateCharmBuilder());

        return background;
    }

    /// <summary>
    /// スクロールビュー作成
    /// </summary>
    /// <returns>スクロールビュー</returns>
    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        // The scroll view takes the panel depth PopupControl, not a Depth value. Both margins are
        // ImageHeight (950), and DragEffect.None gives dragging no momentum or spring-back.
        var scrollViewBuilder = new VFScrollViewBuilder(); scrollViewBuilder.NameAndDepth = PanelDepth.PopupControl;
        scrollViewBuilder.Width = 328;
        scrollViewBuilder.LocalPosition = new VFPosition(5f, 1);
        scrollViewBuilder.Height = ScrollViewHeight;
        scrollViewBuilder.MarginTop = ImageHeight;
        scrollViewBuilder.MarginBottom = ImageHeight;
        scrollViewBuilder.DragEffect = UIScrollView.DragEffect.None;
        scrollViewBuilder.Children.Add(CreateBodyImage());

        return scrollViewBuilder;
    }

    /// <summary>
    /// 本文画像作成
    /// </summary>
    /// <returns>本文画像</returns>
    private static IVFGameObjectBuilder CreateBodyImage()
    {
        var body = new VFGameObjectBuilder(); body.NameAndDepth = Depth.Body;
        body.Texture = EventRankingTexture.WhatEventRankingPopup;
        body.LocalPosition = new VFPosition(0, -207.5f);

        return body;
    }

    /// <summary>
    /// チャーム作成
    /// </summary>
    /// <returns>作成チャーム</returns>
    private static IVFGameObjectBuilder CreateCharmBuilder()
    {
        // The constructor callback sets the widget pivot to Top, so LocalPosition (143, 245)
        // places the charm's top edge, not its centre. The callback needs the built object to have
        // a UIWidget component.
        var charm = new VFGameObjectBuilder((gameObject) =>
        {
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        });
        charm.NameAndDepth = Depth.Charm;
        charm.Texture = EventRankingTexture.Charm;
        charm.LocalPosition = new VFPosition(143, 245);
        charm.Animation = new CharmRightAnimation();

        return charm;
    }

    /// <summary>
    /// 閉じるボタン作成
    /// </summary>
    /// <param name="action">閉じるアクション</param>
    /// <returns>閉じるボタンオブジェクト</returns>
    private static IVFGameObjectBuilder CreateCloseButton(System.Action action)
    {
        var closeButton = new VFButtonBuilder(); closeButton.NameAndDepth = Depth.CloseButton;
        closeButton.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
        closeButton.LocalPosition = new VFPosition(5, -312);
        // PressedScaleUpEffect is attached directly as a method group. The button sits at y -312,
        // while the achievement popups place theirs at -320.
        closeButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        closeButton.SE = ResourceSE.SE_02;
        closeButton.OnClick += action;

        return closeButton;
    }
}
