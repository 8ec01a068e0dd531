/*
 * Opens the how-to-play popup over a mask and loads the help page into a web view once the popup's
 * opening animation has finished. Create disables the back key and clears IsDestroy. The close
 * button raises IsDestroy, which the panel polls to tear itself down, and re-enables the back key.
 * AfterDestroy clears the flag so the next Create starts fresh.
 */
using LANNEZO.Core;
using LANNEZO.WebView;
using UnityEngine;

public class HowToPlayBuildHelper
{
    private enum Depth
    {
        Mask,
        Base,
        CloseButton
    }

    static float PopupWidth = 400.0f;
    static float PopupHeight = 615.0f;

    static bool IsDestroy { get; set; }

    public static void Create()
    {
        // The back key stays disabled until the close button re-enables it.
        VFSceneManager.IsBackKeyEnabled = false;
        IsDestroy = false;
        CreateHowToPlayPanel().Create();
    }

    private static IVFPanelBuilder CreateHowToPlayPanel()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.HowToPlay;
        panelBuilder.Children.Add(CreateMaskBuilder());
        panelBuilder.Children.Add(CreateBaseBuilder());
        panelBuilder.IsDestroy += delegate()
        {
            return IsDestroy;
        };
        panelBuilder.AfterDestroy += delegate()
        {
            IsDestroy = false;
        };
        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        // The mask height is MaskHeight reduced by the display bottom value, truncated to int.
        builder.Height = ScreenUtil.MaskHeight - (int)ScreenUtil.DisplayBottom;
        builder.Width = ScreenUtil.MaskWidth;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);
        return builder;
    }

    private static VFGameObjectBuilder CreateBaseBuilder()
    {
        // The constructor delegate stores the created base object here so that the delayed
        // OnAnimationEnd callback can attach the web view to it.
        GameObject background = null;
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            background = gameObject;
        });
        builder.NameAndDepth = Depth.Base;
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.LocalPosition = new VFPosition(0, 11, 0);
        builder.Children.Add(CreateCloseButtonBuilder());
        builder.Animation = new PopupAnimation();
        // The web view is built only after PopupAnimation ends, so it is not present while the
        // popup animates in.
        builder.OnAnimationEnd = delegate
        {
            CreateFaqWebViewBuilder().Create(background);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateFaqWebViewBuilder()
    {
        VFWebViewBuilder builder = new VFWebViewBuilder();
        builder.Name = "WebView";
        builder.LocalPosition = new VFPosition(0.0f, 10.0f, 0.0f);
        builder.Url = WebCgi.StoryHowToPlay.Url;
        builder.IsTransparent = true;
        builder.UrlScheme = SiteSettings.UrlScheme;
        // The web view is sized from the static 400 × 615 popup dimensions.
        builder.WebViewHeight = PopupHeight;
        builder.WebViewWidth = PopupWidth;
        builder.OnRetry += WebViewUtility.Retry;
        return builder;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5, -352, 0);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick = delegate()
        {
            // Raising the flag makes the panel's IsDestroy return true. The footer buttons are
            // restored and the back key is enabled again.
            IsDestroy = true;
            FooterBuildHelper.RevertFooterButtonsState();
            VFSceneManager.IsBackKeyEnabled = true;
        };
        return builder;
    }
}
