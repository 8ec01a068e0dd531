/*
 * Builds a popup that shows two numbers from an EventRejectPopupDto, the event condition and the
 * user's reached value, each with an ordinal suffix and a season image, under an event banner. One
 * static flag controls the panel's lifetime: Create resets it, the panel polls it to decide when
 * to be destroyed, and both buttons set it. The detail button closes the popup and opens a web
 * page. Once the web view is gone, it calls Create again with the same dto, so the popup comes
 * back.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class EventRejectPopupBuildHelper
{
    /// <summary>
    /// 物件の削除フラグ。
    /// </summary>
    private static bool IsDestroy;

    /// <summary>
    /// ポップアップの配置のDepth。
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// マスク
        /// </summary>
        Mask = 0,
        /// <summary>
        /// 背景
        /// </summary>
        Background,
        /// <summary>
        /// バナー
        /// </summary>
        Banner,
        /// <summary>
        /// 第○章のラベル
        /// </summary>
        SeasonLabel,
        /// <summary>
        /// 第○節のラベル
        /// </summary>
        OrdinalLabel,
        /// <summary>
        /// 達成ラベル
        /// </summary>
        UserLabel,
        /// <summary>
        /// イベントラベル配置のDepth。
        /// </summary>
        EventLabel,
        /// <summary>
        /// 詳しく見るボタン
        /// </summary>
        EventInfoButton,
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        CloseButton,

    }

    /// <summary>
    /// イベント終了時の上限解放ポップアップを作成する
    /// </summary>
    /// <param name="dto">ダイアログの内容</param>
    public static void Create(EventRejectPopupDto dto) {
        // Reset before building, so a popup rebuilt after the web view is not destroyed at once by
        // the flag the previous close left set to true.
        IsDestroy = false;
        CreatePanelBuilder (dto).Create ();
    }

    private static IVFPanelBuilder CreatePanelBuilder(EventRejectPopupDto dto)
    {
        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.PopupControl,
            Children = { CreateMaskBuilder(), CreateBackground(dto) },
        };
        // The panel polls this static flag, so setting it to true anywhere in this class closes
        // the panel.
        builder.IsDestroy += () => IsDestroy;
        return builder;
    }

    /// <summary>
    /// 黒背景を作成する。
    /// </summary>
    /// <returns>ビルダー</returns>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            Position = new VFPosition(VFPositionType.Center, null, 0.0f),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    private static VFGameObjectBuilder CreateBackground(EventRejectPopupDto dto)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0.0f, 26.0f, 0.0f),
            Sprite = PopUpAtlas.BgPopupLarge,
            Animation = new PopupAnimation (),
            Children =
            {
                CreateBackgroundBuilder(dto),
           }
        };
    }
        
    /// <summary>
    /// ポップアップ背景を作成する。
    /// </summary>
    /// <returns>ビルダー</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder(EventRejectPopupDto dto)
    {
        // The body texture sits inside the large popup sprite, and both carry a PopupAnimation.
        // Each season image is placed beside the number row it belongs to: y 48.6 next to the
        // condition at 45.7, and y -38.4 next to the reached value at -42.3.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = new DlTexture("bg_event_reject_popup_body.png"),
            Animation = new PopupAnimation (),
            LocalPosition = new VFPosition (0, 0, 0),
            Children =
            {
                CreateEventBannarBuilder(),
                CreateUserReachingBuilder(dto.UserReaching),
                CreateEventConditionBuilder (dto.EventCondition),
                CreateSesonIdLabelBuilder(dto.EventConditionSeasonId,new VFPosition(-96.5f, 48.6f, 0)),
                CreateSesonIdLabelBuilder(dto.UserReachingSeasonId,new VFPosition(-96.5f, -38.4f, 0)),
                CreateButtonBuilder(dto),
                CreateCloseButton(),
            },
        };
    }

    private static IVFGameObjectBuilder CreateEventBannarBuilder()
    {
        // The banner file depends on the current event id; for example, id 5 loads
        // bg_event_end_status_popup_logo_5.png.
        return new VFGameObjectBuilder
        {
            Texture = new DlTexture("bg_event_end_status_popup_logo_" + SessionManager.Event.EventId + ".png"),
            NameAndDepth = Depth.Banner,
            LocalPosition = new VFPosition(0.0f, 242.0f, 0.0f),
        };
    }

    private static IVFGameObjectBuilder CreateSesonIdLabelBuilder(SeasonId seasonId, VFPosition position)
    {
        var builder = new VFGameObjectBuilder () {
            NameAndDepth = Depth.SeasonLabel,
            LocalPosition = position,
        };

        // DoubtTwo picks doubt_2.png; DoubtPart and every other season use doubt_1.png.
        switch (seasonId) {
        case SeasonId.DoubtPart:
            builder.Texture = new DlTexture ("doubt_1.png");
            break;
        case SeasonId.DoubtTwo:
            builder.Texture = new DlTexture ("doubt_2.png");
            break;
        default:
            builder.Texture = new DlTexture ("doubt_1.png");
            break;
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateEventConditionBuilder(int eventCondtion)
    {
        var label = new VFLabelBuilder()
        {
            NameAndDepth = Depth.EventLabel,
            Width = 350,
            Height = 100,
            FontSize = 48,
            FontColor = SiteSettings.SiteColorMain,
            Message = new VFMessage(eventCondtion.ToString()),
            LocalPosition = new VFPosition(-43.7f, 45.7f, 0f),
        };

        // The suffix label is a child of this label, so its position is relative to the number it
        // follows.
        label.Children.Add(CreateOrdinalNumberBuilder(eventCondtion));

        return label;
    }

    private static IVFGameObjectBuilder CreateUserReachingBuilder(int userReabhing)
    {
        var label = new VFLabelBuilder()
        {
            NameAndDepth = Depth.UserLabel,
            Width = 350,
            Height = 100,
            FontSize = 48,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(-43.7f, -42.3f, 0f),
            Message = new VFMessage (userReabhing.ToString()),
        };

        label.Children.Add(CreateOrdinalNumberBuilder(userReabhing));

        return label;
    }

    private static IVFGameObjectBuilder CreateOrdinalNumberBuilder(int storyId)
    {
        var label = new VFLabelBuilder()
        {
            NameAndDepth = Depth.OrdinalLabel,
            Width = 350,
            Height = 100,
            FontSize = 60,
            FontColor = SiteSettings.SiteColorMain,
        };

        // Only the exact values 1, 2 and 3 get st, nd and rd; every other value, such as 4 or 11,
        // gets th. The st label sits at x 39 and the others at x 55, all 10 below the number.
        switch (storyId)
        {
        case 1:
            label.Message = new VFMessage("st");
            label.LocalPosition = new VFPosition(39.0f, -10.0f, 0f);
            break;
        case 2:
            label.Message = new VFMessage("nd");
            label.LocalPosition = new VFPosition(55.0f, -10.0f, 0f);
            break;
        case 3:
            label.Message = new VFMessage("rd");
            label.LocalPosition = new VFPosition(55.0f, -10.0f, 0f);
            break;
        default:
            label.Message = new VFMessage("th");
            label.LocalPosition = new VFPosition(55.0f, -10.0f, 0f);
            break;
        }

        return label;
    }

    /// <summary>
    /// ボタンのビルダーを作成する。
    /// </summary>
    /// <returns>ボタンのビルダー</returns>
    private static IVFGameObjectBuilder CreateButtonBuilder(EventRejectPopupDto dto)
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.EventInfoButton,
            Texture = new DlTexture("button_event_detial_check.png"),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            LocalPosition = new VFPosition(0.0f, -250.0f, 0f),
            OnClick = delegate {
                // Closes this popup before the web view opens. The web address is the banner URL
                // with a tf parameter encoded by VFEncryptUtil, and AfterDestroy calls Create,
                // which resets the flag and rebuilds the popup from the same dto.
                IsDestroy = true;
                var builder = new WebViewBuilder(WebViewType.Normal) {
                    Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("event_entry_lp"),
                    AfterDestroy = () => Create(dto)
                };
                builder.Create();
            }
        };
    }

    /// <summary>
    /// 閉じるボタンの作成する
    /// </summary>
    /// <returns>ビルダー</returns>
    private static VFButtonBuilder CreateCloseButton()
    {
        // Only sets the shared flag; the panel's IsDestroy check then picks it up and the panel
        // goes away.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(0.0f, -356.0f, 0f),
            SE = ResourceSE.SE_02,
            OnClick = () => { IsDestroy = true; },
            AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect.Invoke (gameObject),
        };
    }
}
