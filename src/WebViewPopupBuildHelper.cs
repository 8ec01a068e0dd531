/*
 * Opens a default-size WebViewBuilder for a URL and disables the back key. The close button
 * re-enables the back key and then calls afterClosePopup.
 */
using System;
using LANNEZO.Core;

public class WebViewPopupBuildHelper
{
    public static void Create(string url, Action afterClosePopup = null)
    {
        VFSceneManager.IsBackKeyEnabled = false;

        var builder = new WebViewBuilder();
        builder.Url = url;
        builder.ClosePopupAction = () =>
        {
            VFSceneManager.IsBackKeyEnabled = true;
            if (afterClosePopup != null) afterClosePopup();
        };
        builder.Create();
    }
}
