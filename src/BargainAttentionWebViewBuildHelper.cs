/*
 * Shows a popup that loads a web page inside a framed panel over a mask. Create turns the back key
 * off and builds a panel holding a mask and a popup background. The web view is built only when
 * the background's popup animation ends, as a child of that background. The close button runs a
 * shared closure that sets a flag, which the panel's IsDestroy predicate reports, and turns the
 * back key back on.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.WebView;

/// <summary>
/// 取引に関する注意Helperクラス
/// </summary>
public static class BargainAttentionWebViewBuildHelper
{
    /// <summary>
    /// 描画処理
    /// </summary>
    public static void Create()
    {
        // The back key stays off until the close action runs, so the close button is the only path
        // that turns it back on.
        VFSceneManager.IsBackKeyEnabled = false;
        CreateAttentionPanel().Create();
    }

    /// <summary>
    /// 取引きに関する注意パネル作成
    /// </summary>
    /// <returns>取引きに関する注意パネルビルダー</returns>
    private static IVFPanelBuilder CreateAttentionPanel()
    {
        bool isDestroy = false;
        // Both the flag and the back-key reset live in one closure, so closing the popup and
        // restoring the key always happen together.
        Action closeAction = () => { isDestroy = true; VFSceneManager.IsBackKeyEnabled = true; };

        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.AttentionWebView;
        panelBuilder.Children.Add(CreateMaskBuilder());
        panelBuilder.Children.Add(CreateBaseBuilder(closeAction));
        // The panel polls this predicate; it stays false until the close button sets isDestroy.
        panelBuilder.IsDestroy += () => { return isDestroy; };

        return panelBuilder;
    }

    /// <summary>
    /// マスク作成
    /// </summary>
    /// <returns>マスクのビルダー</returns>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;

        return builder;
    }

    /// <summary>
    /// 取引きに関する注意背景作成
    /// </summary>
    /// <param name="close">閉じる処理</param>
    /// <returns>取引きに関する注意背景のビルダー</returns>
    private static VFGameObjectBuilder CreateBaseBuilder(Action close)
    {
        GameObject background = null;
        // The constructor callback captures the created GameObject, so OnAnimationEnd can attach
        // the web view to it.
        var builder = new VFGameObjectBuilder((gameObject) => { background = gameObject; });

        builder.NameAndDepth = Depth.Base;
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.LocalPosition = new VFPosition(0f, 11f, 0f);
        builder.Children.Add(CreateCloseButtonBuilder(close));
        builder.Animation = new PopupAnimation();
        // The web view is built after the popup animation, not with the other children, and it is
        // parented to the captured background.
        builder.OnAnimationEnd = () => { CreateAttentionWebViewBuilder().Create(background); };

        return builder;
    }

    /// <summary>
    /// 注意WebView作成
    /// </summary>
    /// <returns>注意WebViewのビルダー</returns>
    private static IVFGameObjectBuilder CreateAttentionWebViewBuilder()
    {
        var builder = new VFWebViewBuilder();

        builder.NameAndDepth = Depth.WebView;
        builder.LocalPosition = new VFPosition(0, 10f, 0);
        builder.Url = WebCgi.ShopBargainAttention.Url;
        builder.IsTransparent = true;
        builder.UrlScheme = SiteSettings.UrlScheme;
        // Fixed 400 by 615 web view size, in the same units as the positions used in this file.
        builder.WebViewHeight = 615f;
        builder.WebViewWidth = 400f;
        // Retries are handed to the shared WebViewUtility.Retry handler.
        builder.OnRetry += WebViewUtility.Retry;

        return builder;
    }

    /// <summary>
    /// 閉じるボタン作成
    /// </summary>
    /// <param name="close">閉じる処理</param>
    /// <returns>閉じるボタンのビルダー</returns>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action close)
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        // Uses Position, while the background uses LocalPosition.
        builder.Position = new VFPosition(5f, -352f, 0f);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += close;

        return builder;
    }

    /// <summary>
    /// 取引に関する注意Depth群
    /// </summary>
    private enum Depth
    {
        /// <summary>マスク</summary>
        Mask = 0,
        /// <summary>背景</summary>
        Base = 1,
        /// <summary>WebView</summary>
        WebView = 2,
        /// <summary>閉じるボタン</summary>
        CloseButton = 3
    }
}
