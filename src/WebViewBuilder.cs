/*
 * Builds a modal panel that shows a web page. The panel holds a full-screen mask and a popup base
 * whose art and offset follow the requested size, with a close button on the base. The web view is
 * created inside the base's GameObject only after the base's popup animation ends. A page message
 * can open another WebViewBuilder that keeps this one as ReturnWebView, change scene, or pass an
 * external link to the store plugin. A private flag read by IsDestroy closes the panel and is
 * cleared after destruction, so a parent can be shown again by calling Create on the same
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.WebView;

public class WebViewBuilder : VFPanelBuilder
{
    // WebView上に表示するウィジェットの深度
    private enum WidgetDepth
    {
        Mask = 0,
        PopupBase = 1,
        CloseButton = 2,
        WebView = 3,
    }

    /// <summary>
    /// Set on nested popups. CloseAction calls Create on it so the page that opened this popup
    /// reappears.
    /// </summary>
    public WebViewBuilder ReturnWebView { get; set; }

    public bool IsStatusUpdate { get; set; }

    public string Url { get; set; }

    private bool _IsDestroy;

    public Action ClosePopupAction { get; set; }

    /// <summary>
    /// Fixed in the constructor. An int that matches neither News nor Tall reaches the default
    /// branches and gets the Large layout.
    /// </summary>
    private WebViewSize Size;

    public WebViewBuilder(int webViewSize = 0)
    {
        Size = (WebViewSize)webViewSize;

        IsDestroy += () =>
        {
            return _IsDestroy;
        };

        // Clearing the flag lets this instance be created again as a ReturnWebView without closing
        // at once.
        AfterDestroy += () =>
        {
            _IsDestroy = false;
        };
        NameAndDepth = PanelDepth.CommonPopup;
        // Built after Size is set, because both child builders branch on it.
        Children.Add(CreateMaskBuilder());
        Children.Add(CreatePopupBaseBuilder());
    }

    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = WidgetDepth.Mask,
                Height = ScreenUtil.MaskHeight,
                Width = ScreenUtil.MaskWidth,
                Sprite = PopUpAtlas.CommonMaskBackground,
                SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    private IVFGameObjectBuilder CreatePopupBaseBuilder()
    {
        GameObject webViewObject = null;
        // The constructor callback hands over the base's GameObject. It is captured so the web
        // view can be created under it later.
        var builder = new VFGameObjectBuilder(gameObject =>
            {
                webViewObject = gameObject;
            })
        {
            NameAndDepth = WidgetDepth.PopupBase,
        };
        switch (Size)
        {
            case WebViewSize.News:
                builder.Texture = NewsTexture.NewsBackground;
                builder.LocalPosition = new VFPosition(0f, 28f, 0f);
                break;
            case WebViewSize.Tall:
                builder.Texture = WebViewTexture.PopupBaseTall;
                builder.LocalPosition = new VFPosition(0f, 37f, 0f);
                break;
            case WebViewSize.Large:
            default:
                builder.Sprite = PopUpAtlas.BgPopupLarge;
                builder.LocalPosition = new VFPosition(0f, 11f, 0f);
                break;
        }
        builder.Animation = new PopupAnimation();
        builder.OnAnimationEnd = () =>
        {
            // The web view is built only once the popup animation has finished, under the
            // GameObject captured above.
            CreateWebViewBuilder().Create(webViewObject);
        };
        builder.Children.Add(CreateCloseButtonBuilder());
        return builder;
    }

    //JSONのキーに使用するIDの管理
    private enum JsonKey
    {
        /// <summary>
        /// Member names are used through ToString as the message keys, so renaming a member changes
        /// the key expected from the page.
        /// </summary>
        popup_link_url,
        status_update_flag,
        scene_name,
        story_id,
        character_profile_link_url,
        popup_size,
    }

    private IVFGameObjectBuilder CreateWebViewBuilder()
    {
        var builder = new VFWebViewBuilder();
        builder.NameAndDepth = WidgetDepth.WebView;
        builder.UrlScheme = SiteSettings.UrlScheme;
        builder.Url = Url;
        // News is 400 by 689 at the builder's own position, Tall is 450 by 753 raised 38, and
        // Large is 400 by 615 raised 10.
        switch (Size)
        {
            case WebViewSize.News:
                builder.WebViewHeight = 689;
                builder.WebViewWidth = 400;
                break;
            case WebViewSize.Tall:
                builder.WebViewHeight = 753;
                builder.WebViewWidth = 450;
                builder.LocalPosition = new VFPosition(0f, 38f, 0f);
                break;
            case WebViewSize.Large:
            default:
                builder.WebViewHeight = 615;
                builder.WebViewWidth = 400;
                builder.LocalPosition = new VFPosition(0f, 10f, 0f);
                break;
        }

        builder.OnRetry += WebViewUtility.Retry;
        builder.OnReceivedMessage += (VFWebViewOperation webViewOperation, IDictionary<string, string> dic, String message) =>
            {
                // Checks run in order: popup link, then scene name, then external link. Each of
                // the first two returns once handled.
                if (dic.ContainsKey(JsonKey.popup_link_url.ToString()) || dic.ContainsKey(JsonKey.character_profile_link_url.ToString()))
                {
                    string popup_link_url = null;

                    // popup_link_url takes priority. character_profile_link_url is read only when
                    // popup_link_url is absent.
                    if (!dic.TryGetValue(JsonKey.popup_link_url.ToString(), out popup_link_url))
                    {
                        popup_link_url = dic[JsonKey.character_profile_link_url.ToString()];
                    }

                    int popupSize = 0;
                    if (dic.ContainsKey(JsonKey.popup_size.ToString()))
                    {
                        // An absent popup_size keeps size 0. A non-numeric value makes int.Parse
                        // throw FormatException.
                        popupSize = int.Parse(dic[JsonKey.popup_size.ToString()]);
                    }

                    WebViewBuilder popupWindow = new WebViewBuilder(popupSize);
                    // The access code is appended unchanged when the URL has no '?'. Otherwise
                    // every '?' in the code becomes '&', so "page?id=3" receives it as an extra
                    // parameter.
                    if (!popup_link_url.Contains("?"))
                    {
                        popupWindow.Url = popup_link_url + WebCgi.AccessCodeCommonEncrypt;
                    }
                    else
                    {
                        popupWindow.Url = popup_link_url + WebCgi.AccessCodeCommonEncrypt.Replace("?", "&");
                    }

                    // The new popup remembers this one and recreates it from its close button,
                    // while this one is flagged for destruction.
                    popupWindow.ReturnWebView = this;
                    if (dic.ContainsKey(JsonKey.status_update_flag.ToString()))
                    {
                        popupWindow.IsStatusUpdate = VFStringUtil.ToBool(dic[JsonKey.status_update_flag.ToString()]);
                    }
                    popupWindow.Create();
                    _IsDestroy = true;
                    return;
                }

                if (dic.ContainsKey(JsonKey.scene_name.ToString()))
                {
                    var to = dic[JsonKey.scene_name.ToString()];
                    if (to == Scene.Name.SelectStory.ToString())
                    {
                        // For SelectStory, story_id must be present and numeric, or the indexer or
                        // int.Parse throws.
                        SessionManager.Story.StoryId = int.Parse(dic[JsonKey.story_id.ToString()]);
                        SessionManager.MyPage.PromotionStoryId = SessionManager.Story.StoryId;
                        SessionManager.Story.IsPromotionStoryRead = true;
                        SessionManager.MyPage.BackWebViewSize = Size;
                        SecondDownloadBuildHelper.DownloadPromotionSelectStory();
                        _IsDestroy = true;
                        return;
                    }

                    Scene.Move(to);
                    _IsDestroy = true;
                    return;
                }

                // When offline, a message matching neither case above is ignored.
                if (ConnectionUtil.GetConnectionType() != ConnectionUtil.Type.Offline)
                {
                    //仕様外のリンクを踏んだ際にストアリンクを開き、遷移
                    string meltedJson = Uri.EscapeUriString(dic["external_link_url"]);
                    string url = message.Replace(SiteSettings.UrlScheme + "://?external_link_url=", string.Empty);
                    // Each candidate is opened only if it contains no '%'. The two checks are
                    // independent of each other.
                    if(!meltedJson.Contains("%"))
                    {
                        VLinkPlugin.OpenStoreLink(meltedJson, "9", SiteSettings.ContentsId, UserPrefs.DlapUid);
                    }
                    if(!url.Contains("%"))
                    {
                        VLinkPlugin.OpenStoreLink(url, "9", SiteSettings.ContentsId, UserPrefs.DlapUid);
                    }
                }
            };

        return builder;
    }

    private IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = WidgetDepth.CloseButton,
                Sprite = PopUpAtlas.ButtonPopupClose
        };

        // News and Tall share one close button position, and Large sits at (5, -352).
        switch (Size)
        {
            case WebViewSize.News:
                builder.Position = new VFPosition(0f, -389f, 0f);
                break;
            case WebViewSize.Tall:
                builder.Position = new VFPosition(0f, -389f, 0f);
                break;
            case WebViewSize.Large:
            default:
                builder.Position = new VFPosition(5f, -352f, 0f);
                break;
        }
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += CloseAction;
        return builder;
    }

    private void CloseAction()
    {
        // The flag is set first. Then the parent is recreated, the optional status refresh is
        // started, and ClosePopupAction runs.
        _IsDestroy = true;

        // 親ポップアップがあった場合に作成
        if (ReturnWebView != null)
        {
            ReturnWebView.Create();
        }
        if (IsStatusUpdate)
        {
            StatusUpdateDao dao = new StatusUpdateDao((bool result) =>
                {
                    // HeaderBuildHelper.Update runs only when the status update reports success.
                    if (!result)
                    {
                        return;
                    }
                    HeaderBuildHelper.Update();
                });
            dao.Execute(null);
        }

        if (ClosePopupAction != null)
        {
            ClosePopupAction();
        }
    }
}
