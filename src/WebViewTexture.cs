/*
 * Holds the tall popup base texture that WebViewBuilder uses.
 */
using LANNEZO.Core;

public static class WebViewTexture
{
    public static readonly IVFTexture PopupBaseTall = new DlTexture("bg_webview_tall_popup.png");
}
