/*
 * Builds the event appeal-time popups (stamina shortage, stamina and coin shortage, stamina
 * recovered, error and explanation) as trees of builder objects and instantiates each by calling
 * Create on the root. Each public method makes its parts with the private factory helpers and
 * passes them to CreatePanel. CreatePanel puts the mask and background under a panel root and
 * nests every other part under the background. Closing uses a local flag captured in a closure:
 * the buttons clear it through OnClick, and the root's IsDestroy reports true once it is cleared.
 * The explanation popup follows the same pattern but shows a scrolling texture instead of labels.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public static class EventAppealTimePopupBuildHelper
{
    /// <summary>
    /// Each part gets one of these values through NameAndDepth, which sets both its name and its
    /// depth; Content is used only by the explanation scroll content.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        CautionIcon,
        Charm,
        Content,
        Title,
        Subtitle,
        Label,
        PositiveButton,
        CloseButton,
    }

#region Panel
    public static void CreateEventExplanationPopup()
    {
        // The explanation panel is built by its own method rather than CreatePanel because its
        // body is a scroll view, which CreatePanel has no parameter for.
        CreateExplanationPanel().Create();
    }

    public static void CreateEventStaminaShortagePopup()
    {
        // Arguments are positional and must follow CreatePanel's order: mask, background, caution
        // icon, charm, title, subtitle, body, positive button, close button. The coin count is
        // formatted once, at build time, so the text does not change while the popup is open.
        CreatePanel
        (
            CreateMask(),
            CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0f, 26f)),
            CreateCautionIcon(new VFPosition(0f, 110f)),
            CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 121f)),
            CreateTitleLabel(new VFPosition(0, 51f), new VFMessage(Message.StaminaShortageTitle.Message), true, 40, 250, 22),
            CreateSubtitleLabel(new VFPosition(0f, 30f), new VFMessage(Message.StaminaShortageBody.Message), 20, 300, 14),
            CreateBodyLabel(new VFPosition(0f, 4f), new VFMessage(String.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18),
            CreatePositiveButton(AppealTimeAtlas.StaminaRecoverButton, new VFPosition(0f, -49f), delegate
            {
                // This delegate is attached in CreatePositiveButton, before CreatePanel appends
                // the close action, so it runs first on a tap; the popup then closes without
                // waiting for the request.
                SessionManager.AppealTime.ExchangeStatus = 0;
                // The follow-up process runs from the DAO callback, so it happens after the
                // request completes rather than at the moment of the tap.
                var staminaRecoverDao = new StaminaRecoverDao((bool result) => {
                    EventAppealTimeHelper.AfterEventStaminaRecoverProcess();
                });
                staminaRecoverDao.Execute();
            }),
            CreateCloseButton(new VFPosition(5f, -130f))
        ).Create();
    }

    public static void CreateEventStaminaAndCoinShortagePopup()
    {
        // The layout and positions match the stamina shortage popup; only the subtitle message and
        // the positive button's sprite and action differ.
        CreatePanel
        (
            CreateMask(),
            CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0f, 26f)),
            CreateCautionIcon(new VFPosition(0f, 110f)),
            CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 121f)),
            CreateTitleLabel(new VFPosition(0, 51f), new VFMessage(Message.StaminaShortageTitle.Message), true, 40, 250, 22),
            CreateSubtitleLabel(new VFPosition(0f, 30f), new VFMessage(Message.StaminaAndCoinShortageBody.Message), 20, 300, 14),
            CreateBodyLabel(new VFPosition(0f, 4f), new VFMessage(String.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18),
            CreatePositiveButton(AppealTimeAtlas.GoCoinShopButton, new VFPosition(0f, -49f), delegate
            {
                var shopBuildHelper = new ShopBuildHelper();
                // Until the age choice is done, the age choice screen is opened instead of the
                // coin shop; after that, the coin shop opens directly.
                if (ShopScene.IsAgeChoiceDone == false)
                {
                    shopBuildHelper.CreateAgeChoice(false, 2);
                }
                else
                {
                    shopBuildHelper.CreateCoinShop(false);
                }
            }),
            CreateCloseButton(new VFPosition(5f, -130f))
        ).Create();
    }

    public static void CreateEventStaminaRecoveredPopup()
    {
        // The caution icon, subtitle and positive button are passed as null, so CreatePanel skips
        // them and the close button is the only way to clear the flag. The body text is filled
        // with the current stamina and the formatted coin count.
        CreatePanel
        (
            CreateMask(),
            CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0f, 0f)),
            null,
            CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 95f)),
            CreateTitleLabel(new VFPosition(0, 32f), new VFMessage(Message.StaminaRecoveredTitle.Message), false, 40, 250, 22),
            null,
            CreateBodyLabel(new VFPosition(0f, -16f), new VFMessage(String.Format(Message.StaminaRecoveredBody.Message, SessionManager.UserStatus.Stamina, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18),
            null,
            CreateCloseButton(new VFPosition(5f, -156f))
        ).Create();
    }

    public static void CreateEventErrorPopup()
    {
        // The error popup has no title, subtitle or close button, so the OK button is its only way
        // out; the whole layout sits higher, with the background at y 156 instead of 26.
        CreatePanel
        (
            CreateMask(),
            CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0f, 156f)),
            CreateCautionIcon(new VFPosition(0f, 240f)),
            CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 251f)),
            null,
            null,
            CreateBodyLabel(new VFPosition(0f, 155f), new VFMessage(Message.AppealInfoLackBody.Message), 55, 300, 18),
            CreatePositiveButton(PopUpAtlas.ButtonPopupOK, new VFPosition(0f, 80f), delegate
            {
                // The scene move runs before the close action that CreatePanel appends later, so
                // the flag is cleared after the move has been requested.
                Scene.Start.Move();
            }),
            null
        ).Create();
    }

    /// <summary>
    /// パネルを作成する
    /// </summary>
    /// <returns>製作したイベント参加期限ポップアップパネル</returns>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, VFGameObjectBuilder cautionIcon = null, VFGameObjectBuilder charm = null, VFLabelBuilder title = null, VFLabelBuilder subtitle = null, VFLabelBuilder label = null, VFButtonBuilder positiveButton = null, VFButtonBuilder closeButton = null)
    {
        // Each call gets its own flag, so several panels built by this method never share a close
        // state.
        var isExist = true;
        Action close = () => { isExist = false; };

        // ルートオブジェクト（パネル）作成
        var root = new VFPanelBuilder(null);
        root.NameAndDepth = PanelDepth.CommonPopup;
        // Only the mask and background go directly under the root; the other parts become
        // background children so they follow its PopupAnimation. Background must not be null
        // whenever a later part is given, because those parts are added to its Children.
        if (mask != null) root.Children.Add(mask);

        // 背景作成
        if (background != null) root.Children.Add(background);

        // 注意アイコン追加
        if (cautionIcon != null) background.Children.Add(cautionIcon);

        // キャラクター追加
        if (charm != null) background.Children.Add(charm);

        // タイトル作成
        if (title != null) background.Children.Add(title);

        // サブタイトル作成
        if (subtitle != null) background.Children.Add(subtitle);

        // テキストラベル追加
        if (label != null) background.Children.Add(label);

        // OK/NGボタン作成
        if (positiveButton != null)
        {
            // The close action is appended after any action given to CreatePositiveButton, so the
            // button's own work runs first and the flag is cleared afterwards.
            positiveButton.OnClick += close;
            background.Children.Add(positiveButton);
        }

        // 閉じるボタン作成
        if (closeButton != null)
        {
            closeButton.OnClick += close;
            background.Children.Add(closeButton);
        }

        // パネル削除判定
        root.IsDestroy += () =>
        {
            return isExist == false;
        };

        return root;
    }
#endregion

#region Common UI Parts
    private static VFGameObjectBuilder CreateMask()
    {
        // The mask uses LocalPosition centred and a sliced sprite stretched to ScreenUtil's mask
        // size, so it covers the screen behind the popup instead of being placed like the other
        // parts.
        var mask = new VFGameObjectBuilder(null);
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = PopUpAtlas.CommonMaskBackground;
        mask.SpriteType = UIBasicSprite.Type.Sliced;
        mask.LocalPosition = new VFPosition(VFPositionType.Center);
        mask.Height = ScreenUtil.MaskHeight;
        mask.Width = ScreenUtil.MaskWidth;

        return mask;
    }

    private static VFGameObjectBuilder CreateBackgroundSprite(IVFSprite sprite, VFPosition position)
    {
        // This and CreateBackgroundTexture differ only in using a sprite or a texture; both give
        // the background the PopupAnimation that its child parts move with.
        var background = new VFGameObjectBuilder(null);
        background.NameAndDepth = Depth.Background;
        background.Sprite = sprite;
        background.Position = position;
        background.Animation = new PopupAnimation();

        return background;
    }

    private static VFGameObjectBuilder CreateBackgroundTexture(IVFTexture texture, VFPosition position)
    {
        var background = new VFGameObjectBuilder(null);
        background.NameAndDepth = Depth.Background;
        background.Texture = texture;
        background.Position = position;
        background.Animation = new PopupAnimation();

        return background;
    }

    private static VFGameObjectBuilder CreateCautionIcon(VFPosition position)
    {
        var cautionIcon = new VFGameObjectBuilder(null);
        cautionIcon.NameAndDepth = Depth.CautionIcon;
        cautionIcon.Sprite = PopUpAtlas.IconCaution;
        cautionIcon.Position = position;

        return cautionIcon;
    }

    private static VFGameObjectBuilder CreateCharmObject(IVFSprite sprite, VFPosition position)
    {
        // 描画設定変更を行う
        var addSetting = new Action<GameObject>((GameObject gameObject) =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        });

        var charm = new VFGameObjectBuilder(addSetting);
        charm.NameAndDepth = Depth.Charm;
        charm.Sprite = sprite;
        charm.Position = position;
        charm.Animation = new CharmRightAnimation();

        return charm;
    }

    /// <summary>
    /// タイトルラベルを作成する
    /// </summary>
    /// <returns>タイトルラベル</returns>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, bool isBold, int height, int width, int fontSize = 28)
    {
        // タイトルテキスト作成
        var title = new VFLabelBuilder(null);
        title.NameAndDepth = Depth.Title;
        title.Position = position;
        // When isBold is true, the message is wrapped by StringUtil.AddBoldTags; otherwise it is
        // used as given.
        if (isBold) title.Message = StringUtil.AddBoldTags(message);
        else title.Message = message;
        title.Height = height;
        title.Width = width;
        title.Font = ResourceFont.MainFont;
        title.FontSize = fontSize;
        // Titles and body labels allow two lines while subtitles allow one. Titles and subtitles
        // use the site colour; body text is black.
        title.MaxLine = 2;
        title.Alignment = NGUIText.Alignment.Center;
        title.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);

        return title;
    }

    /// <summary>
    /// サブタイトルラベルを作成する
    /// </summary>
    /// <returns>サブタイトルラベル</returns>
    private static VFLabelBuilder CreateSubtitleLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20)
    {
        // サブタイトルテキスト作成
        var subtitle = new VFLabelBuilder(null);
        subtitle.NameAndDepth = Depth.Subtitle;
        subtitle.Position = position;
        subtitle.Message = message;
        subtitle.Height = height;
        subtitle.Width = width;
        subtitle.Font = ResourceFont.MainFont;
        subtitle.FontSize = fontSize;
        subtitle.MaxLine = 1;
        subtitle.Alignment = NGUIText.Alignment.Center;
        subtitle.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);

        return subtitle;
    }

    /// <summary>
    /// メッセージ本文ラベルを作成する
    /// </summary>
    /// <returns>本文ラベル</returns>
    private static VFLabelBuilder CreateBodyLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20)
    {
        // 本文テキスト作成
        var label = new VFLabelBuilder(null);
        label.NameAndDepth = Depth.Label;
        label.Position = position;
        label.Message = message;
        label.Height = height;
        label.Width = width;
        label.Font = ResourceFont.MainFont;
        label.FontSize = fontSize;
        label.MaxLine = 2;
        label.Alignment = NGUIText.Alignment.Center;
        label.FontColor = Color.black;

        return label;
    }

    private static VFButtonBuilder CreatePositiveButton(IVFSprite sprite, VFPosition position, Action action = null)
    {
        var button = new VFButtonBuilder(null);
        button.NameAndDepth = Depth.PositiveButton;
        button.Sprite = sprite;
        button.Position = position;
        // Positive buttons play SE_01, while close buttons play SE_02 and also get a pressed
        // scale-up effect.
        button.SE = ResourceSE.SE_01;
        if (action != null) button.OnClick += action;

        return button;
    }

    private static VFButtonBuilder CreateCloseButton(VFPosition position, Action action = null)
    {
        var button = new VFButtonBuilder(null);
        button.NameAndDepth = Depth.CloseButton;
        button.Sprite = PopUpAtlas.ButtonPopupClose;
        button.Position = position;
        button.SE = ResourceSE.SE_02;
        if (action != null) button.OnClick += action;
        // The effect is applied through AddSetting, so it is set up on the GameObject only when it
        // is created.
        button.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        return button;
    }
#endregion

#region For Explanation
    private static IVFGameObjectBuilder CreateExplanationPanel()
    {
        var mask = CreateMask();
        // The background texture is loaded through DlTexture by file name. The charm sits on the
        // right at x 146.5, mirroring the left-hand charm of the other popups.
        var background = CreateBackgroundTexture(new DlTexture("bg_common_popup_base_slim.png"), new VFPosition(0f, 26f));
        var charm = CreateCharmObject(AppealTimeAtlas.ObjectPopupCharmBishopRight, new VFPosition(146.5f, 271));
        var closeButton = CreateCloseButton(new VFPosition(5f, -290f));

        // 削除判定
        var isExist = true;
        // This flag logic repeats CreatePanel's, and here the close button is the only thing that
        // clears it.
        Action close = () => { isExist = false; };

        // ルートオブジェクト（パネル）作成
        var root = new VFPanelBuilder(null);
        root.NameAndDepth = PanelDepth.CommonPopup;
        root.Children.Add(mask);
        root.Children.Add(background);

        // キャラクター追加
        background.Children.Add(charm);

        // 閉じるボタン作成
        closeButton.OnClick += close;
        background.Children.Add(closeButton);

        // スクロールビュー追加
        background.Children.Add(CreateScrollView());

        // パネル削除判定
        root.IsDestroy += () =>
        {
            return isExist == false;
        };

        return root;
    }

    // ---ここからスクロールビューのUI製作---
    private static IVFPanelBuilder CreateScrollView()
    {
        // The margin is split evenly, so 930 / 2 gives 465 at both the top and the bottom.
        var scrollViewHeight = 535;
        var scrollViewWidth = 328;
        var scrollViewMargin = 930;

        // The callback resets the scroll view once its GameObject exists, so the content starts at
        // its initial position.
        var scroll = new VFScrollViewBuilder(delegate (GameObject gameobject)
        {
            // スクロールビューの座標を初期化
            gameobject.GetComponent<UIScrollView>().ResetPosition();
        });
        // Name and Depth are set separately here instead of through NameAndDepth, with the depth
        // fixed at 101.
        scroll.Name = PanelDepth.ScrollView.ToString();
        scroll.Depth = 101;
        scroll.Height = scrollViewHeight;
        scroll.Width = scrollViewWidth;
        scroll.MarginTop = scrollViewMargin / 2;
        scroll.MarginBottom = scrollViewMargin / 2;
        scroll.LocalPosition = new VFPosition(0f, 4f);
        scroll.DragEffect = UIScrollView.DragEffect.Momentum;
        scroll.Children.Add(CreateContent());

        return scroll;
    }

    private static VFGameObjectBuilder CreateContent()
    {
        // The content is a single texture, so the scroll view's children hold nothing else.
        var content = new VFGameObjectBuilder(null);
        content.NameAndDepth = Depth.Content;
        content.Texture = EventAppealTimeTexture.EventExplanationContent;

        return content;
    }
#endregion
}
