/*
 * Builds the modal popups for the appeal-time flow: an explanation, two shortage notices, a
 * stamina-recovered notice and an error notice. Each public method gathers element builders from
 * the small private factories and passes them to CreatePanel. CreatePanel puts the mask and
 * background on a panel and hangs every other element under the background. It also ties the
 * buttons to a local flag that the panel's IsDestroy check reads, and the public method then calls
 * Create on the result. Message text is formatted from SessionManager.UserStatus when the popup is
 * built, so values shown are a snapshot from that moment.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtTwoAppealTimePopupBuildHelper {
    /// <summary>
    /// Declaration order fixes the numeric values, from Mask = 0 to CloseButton = 8, and each
    /// factory assigns one to NameAndDepth. Reordering the members changes the value every element
    /// hands over.
    /// </summary>
    private enum Depth {
        Mask,
        Background,
        CautionIcon,
        Charm,
        Title,
        Subtitle,
        Label,
        PositiveButton,
        CloseButton
    };

    /// <summary>
    /// The explanation popup uses a texture background and a charm on the right, with no caution
    /// icon, labels or positive button, so the close button is its only way out.
    /// </summary>
    public static void CreateExplanationPopup() {
        CreatePanel (
            mask: CreateMask (),
            background: CreateBackgroundTexture (
                texture: DoubtTwoAppealTimeTexture.ExplanationBackground,
                position: new VFPosition (x: 0, y: 26, z: 0)
            ),
            charm: CreateCharmObject (
                sprite: DoubtTwoAppealTimeAtlas.ObjectPopupCharmBishopRight,
                position: new VFPosition (x: 146.5f, y: 271, z: 0)
            ),
            closeButton: CreateCloseButton (
                position: new VFPosition (x: 5, y: -290, z: 0),
                action: () => {
                    // Closing advances the tutorial to TD12Arrow2 only while the registration step
                    // is TUTORIAL_TD12; in every other step this action does nothing beyond the
                    // dismissal CreatePanel adds.
                    if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12) {
                        MotedoMissionTutorialHelper.SetTutorialNumber (MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow2);
                    }
                }
            )
        ).Create ();
    }

    /// <summary>
    /// Shows the stamina-shortage title and body with the current coin count, and offers a button
    /// that requests a stamina recovery.
    /// </summary>
    public static void CreateStaminaShortagePopup() {
        CreatePanel (
            mask: CreateMask (),
            background: CreateBackgroundSprite (
                sprite: PopUpAtlas.BgPopupSmall,
                position: new VFPosition (x: 0, y: 26, z: 0)
            ),
            cautionIcon: CreateCautionIcon (
                position: new VFPosition (x: 0, y: 110, z: 0f)
            ),
            charm: CreateCharmObject (
                sprite: PopUpAtlas.ObjectPopupCharmKnigtLeft,
                position: new VFPosition (x: -146.5f, y: 121, z: 0)
            ),
            title: CreateTitleLabel (
                position: new VFPosition (x: 0, y: 51, z: 0),
                message: new VFMessage (Message.StaminaShortageTitle.Message),
                isBold: true,
                height: 40,
                width: 250,
                fontSize: 22
            ),
            subtitle: CreateSubtitleLabel (
                position: new VFPosition (x: 0, y: 30, z: 0),
                message: new VFMessage (Message.StaminaShortageBody.Message),
                height: 20,
                width: 300,
                fontSize: 14
            ),
            label: CreateBodyLabel (
                position: new VFPosition (x: 0, y: 4, z: 0),
                message: new VFMessage (string.Format (Message.NowCoin.Message, StringUtil.FormatNumber (SessionManager.UserStatus.CoinCount))),
                height: 40,
                width: 300,
                fontSize: 18
            ),
            positiveButton: CreatePositiveButton (
                sprite: DoubtTwoAppealTimeAtlas.StaminaRecoverButton,
                position: new VFPosition (x: 0, y: -49, z: 0),
                action: () => {
                    // ExchangeStatus is reset before the request is sent, so it stays at 0 whether
                    // the request later succeeds or fails.
                    SessionManager.DoubtTwoAppealTime.ExchangeStatus = 0;

                    // The callback receives a bool. On true it runs the post-recovery step. On
                    // false it shows a common OK popup over the mask background, and its button
                    // moves to the Start scene.
                    StaminaRecoverDao patchStaminaRecoverDao = new StaminaRecoverDao (
                        callback: (result) => {
                            if (result) {
                                DoubtTwoAppealTimeHelper.AfterStaminaRecoverProcess ();
                            } else {
                                PopupBuildHelper.CreateCommonOKPopup (
                                    Message.ConnectErrorAndBackToTop,
                                    null,
                                    () => {
                                        Scene.Start.Move ();
                                    },
                                    PopUpAtlas.CommonMaskBackground
                                );
                            }
                        }
                    );
                    // The action is registered before CreatePanel adds toDestroy, so on click the
                    // request is started first and the popup is then flagged for removal. It
                    // closes without waiting for the result.
                    patchStaminaRecoverDao.Execute (
                        param: null
                    );
                }
            ),
            closeButton: CreateCloseButton (
                position: new VFPosition (x: 5, y: -130, z: 0)
            )
        ).Create ();
    }

    /// <summary>
    /// Same layout and title as the stamina-shortage popup, with a subtitle for the
    /// stamina-and-coin case. The positive button opens the shop instead of sending a request.
    /// </summary>
    public static void CreateStaminaAndCoinShortagePopup() {
        CreatePanel (
            mask: CreateMask (),
            background: CreateBackgroundSprite (
                sprite: PopUpAtlas.BgPopupSmall,
                position: new VFPosition (x: 0, y: 26, z: 0)
            ),
            cautionIcon: CreateCautionIcon (
                position: new VFPosition (x: 0, y: 110, z: 0f)
            ),
            charm: CreateCharmObject (
                sprite: PopUpAtlas.ObjectPopupCharmKnigtLeft,
                position: new VFPosition (x: -146.5f, y: 121, z: 0)
            ),
            title: CreateTitleLabel (
                position: new VFPosition (x: 0, y: 51, z: 0),
                message: new VFMessage (Message.StaminaShortageTitle.Message),
                isBold: true,
                height: 40,
                width: 250,
                fontSize: 22
            ),
            subtitle: CreateSubtitleLabel (
                position: new VFPosition (x: 0, y: 30, z: 0),
                message: new VFMessage (Message.StaminaAndCoinShortageBody.Message),
                height: 20,
                width: 300,
                fontSize: 14
            ),
            label: CreateBodyLabel (
                position: new VFPosition (x: 0, y: 4, z: 0),
                message: new VFMessage (string.Format (Message.NowCoin.Message, StringUtil.FormatNumber (SessionManager.UserStatus.CoinCount))),
                height: 40,
                width: 300,
                fontSize: 18
            ),
            positiveButton: CreatePositiveButton (
                sprite: DoubtTwoAppealTimeAtlas.GoCoinShopButton,
                position: new VFPosition (x: 0, y: -49, z: 0),
                action: () => {
                    ShopBuildHelper shopBuildHelper = new ShopBuildHelper ();
                    // If the shop's age choice has not yet been made, the age-choice screen opens
                    // first with (false, 2); otherwise the coin shop opens directly with false.
                    if ( ! ShopScene.IsAgeChoiceDone ) {
                        shopBuildHelper.CreateAgeChoice(false, 2);
                    } else {
                        shopBuildHelper.CreateCoinShop (false);
                    }
                }
            ),
            closeButton: CreateCloseButton (
                position: new VFPosition (x: 5, y: -130, z: 0)
            )
        ).Create ();
    }

    /// <summary>
    /// The recovered popup drops the caution icon and subtitle and centres the background at y 0.
    /// The charm, title and body sit lower than in the shortage layouts to match.
    /// </summary>
    public static void CreateStaminaRecoveredPopup() {
        CreatePanel (
            mask: CreateMask (),
            background: CreateBackgroundSprite (
                sprite: PopUpAtlas.BgPopupSmall,
                position: new VFPosition (x: 0, y: 0, z: 0)
            ),
            charm: CreateCharmObject (
                sprite: PopUpAtlas.ObjectPopupCharmKnigtLeft,
                position: new VFPosition (x: -146.5f, y: 95, z: 0)
            ),
            title: CreateTitleLabel (
                position: new VFPosition (x: 0, y: 32, z: 0),
                message: new VFMessage (Message.StaminaRecoveredTitle.Message),
                isBold: false,
                height: 40,
                width: 250,
                fontSize: 22
            ),
            label: CreateBodyLabel (
                position: new VFPosition (x: 0, y: -16, z: 0),
                message: new VFMessage (string.Format (Message.StaminaRecoveredBody.Message, SessionManager.UserStatus.Stamina, StringUtil.FormatNumber (SessionManager.UserStatus.CoinCount))),
                height: 40,
                width: 300,
                fontSize: 18
            ),
            closeButton: CreateCloseButton (
                position: new VFPosition (x: 5, y: -156, z: 0)
            )
        ).Create ();
    }

    /// <summary>
    /// The error popup has no close button; its only button leaves for the Start scene. The whole
    /// layout sits higher, with the background at y 156 and the other elements offset to match.
    /// </summary>
    public static void CreateErrorPopup() {
        CreatePanel (
            mask: CreateMask (),
            background: CreateBackgroundSprite (
                sprite: PopUpAtlas.BgPopupSmall,
                position: new VFPosition (x: 0, y: 156, z: 0)
            ),
            cautionIcon: CreateCautionIcon (
                position: new VFPosition (x: 0, y: 240, z: 0f)
            ),
            charm: CreateCharmObject (
                sprite: PopUpAtlas.ObjectPopupCharmKnigtLeft,
                position: new VFPosition (x: -146.5f, y: 251, z: 0)
            ),
            label: CreateBodyLabel (
                position: new VFPosition (x: 0, y: 155, z: 0),
                message: new VFMessage (Message.AppealInfoLackBody.Message),
                height: 55,
                width: 300,
                fontSize: 18
            ),
            positiveButton: CreatePositiveButton (
                sprite: PopUpAtlas.ButtonPopupOK,
                position: new VFPosition (x: 0, y: 80, z: 0),
                action: () => {
                    Scene.Start.Move();
                }
            )
        ).Create ();
    }

    /// <summary>
    /// Assembles the panel from optional parts, but mask and background are the two required
    /// arguments. When any of the other elements is given, background must be non-null, because
    /// those elements are added to background.Children. None of the methods shown passes callback,
    /// so AfterDestroy stays unset here.
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, VFGameObjectBuilder cautionIcon = null, VFGameObjectBuilder charm = null, VFLabelBuilder title = null, VFLabelBuilder subtitle = null, VFLabelBuilder label = null, VFButtonBuilder positiveButton = null, Action callback = null, VFButtonBuilder closeButton = null){
        // This captured flag is shared by toDestroy and the IsDestroy handler below. It starts
        // true, and a click on either button clears it.
        bool isExist = true;
        Action toDestroy = () => {
            isExist = false;
        };

        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;

        // Only the mask and background are direct children of the panel. The other elements are
        // nested under the background, so their positions are relative to it and they follow its
        // PopupAnimation.
        if (mask != null) {
            panelBuilder.Children.Add (mask);
        }

        if (background != null) {
            panelBuilder.Children.Add (background);
        }

        if (cautionIcon != null) {
            background.Children.Add (cautionIcon);
        }

        if (charm != null) {
            background.Children.Add (charm);
        }

        if (title != null) {
            background.Children.Add (title);
        }

        if (subtitle != null) {
            background.Children.Add (subtitle);
        }

        if (label != null) {
            background.Children.Add (label);
        }

        if (positiveButton != null) {
            // toDestroy is added after any action that CreatePositiveButton has already attached,
            // so the button's own action runs before the popup is flagged for removal.
            positiveButton.OnClick += toDestroy;
            background.Children.Add (positiveButton);
        }

        if (callback != null) {
            panelBuilder.AfterDestroy += callback;
        }

        if (closeButton != null) {
            // Any action the close button was built with, such as the tutorial step in the
            // explanation popup, runs before the flag is cleared.
            closeButton.OnClick += toDestroy;
            background.Children.Add (closeButton);
        }

        // The handler reports true once isExist has been cleared. A panel built with neither a
        // positive nor a close button never reports true through this check.
        panelBuilder.IsDestroy += () => {
            return ! isExist;
        };

        return panelBuilder;
    }

    /// <summary>
    /// The mask is a sliced sprite, centred and sized to ScreenUtil's mask dimensions, and sits
    /// outside the background so it stays in place behind the popup.
    /// </summary>
    private static VFGameObjectBuilder CreateMask() {
        VFGameObjectBuilder maskObjectBuilder = new VFGameObjectBuilder();
        maskObjectBuilder.NameAndDepth = Depth.Mask;
        maskObjectBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
        maskObjectBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        maskObjectBuilder.LocalPosition = new VFPosition (
            pointType: VFPositionType.Center
        );
        maskObjectBuilder.Height = ScreenUtil.MaskHeight;
        maskObjectBuilder.Width  = ScreenUtil.MaskWidth;

        return maskObjectBuilder;
    }

    /// <summary>
    /// Differs from CreateBackgroundTexture only in setting Sprite instead of Texture. Both give
    /// the background the PopupAnimation that its nested children inherit.
    /// </summary>
    private static VFGameObjectBuilder CreateBackgroundSprite(IVFSprite sprite, VFPosition position) {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder ();
        gameObjectBuilder.NameAndDepth = Depth.Background;
        gameObjectBuilder.Sprite       = sprite;
        gameObjectBuilder.Position     = position;
        gameObjectBuilder.Animation    = new PopupAnimation ();

        return gameObjectBuilder;
    }

    private static VFGameObjectBuilder CreateBackgroundTexture(IVFTexture texture, VFPosition position) {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder ();
        gameObjectBuilder.NameAndDepth = Depth.Background;
        gameObjectBuilder.Texture      = texture;
        gameObjectBuilder.Position     = position;
        gameObjectBuilder.Animation    = new PopupAnimation ();

        return gameObjectBuilder;
    }

    private static VFGameObjectBuilder CreateCautionIcon(VFPosition position) {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder ();
        gameObjectBuilder.NameAndDepth = Depth.CautionIcon;
        gameObjectBuilder.Sprite       = PopUpAtlas.IconCaution;
        gameObjectBuilder.Position     = position;

        return gameObjectBuilder;
    }

    private static VFGameObjectBuilder CreateCharmObject(IVFSprite sprite, VFPosition position) {
        // The addSetting callback runs on the created GameObject and expects it to carry a
        // UIWidget. Setting the pivot to Top makes the y position refer to the charm's top edge.
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder (
            addSetting: (gameObject) => {
                UIWidget widget = gameObject.GetComponent<UIWidget> ();
                widget.pivot = UIWidget.Pivot.Top;
            }
        );
        gameObjectBuilder.NameAndDepth = Depth.Charm;
        gameObjectBuilder.Sprite       = sprite;
        gameObjectBuilder.Position     = position;
        // CharmRightAnimation is applied to every charm, including the left-facing knight sprites
        // at negative x.
        gameObjectBuilder.Animation    = new CharmRightAnimation ();

        return gameObjectBuilder;
    }
    
    /// <summary>
    /// When isBold is set, the message is wrapped through StringUtil.AddBoldTags before it is
    /// assigned. Every caller here passes fontSize 22, so the default of 28 is not used. Text is
    /// limited to 2 lines, centred, and coloured from the site colour hex.
    /// </summary>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, bool isBold, int height, int width, int fontSize = 28) {
        VFLabelBuilder labelBuilder = new VFLabelBuilder ();
        labelBuilder.NameAndDepth = Depth.Title;
        labelBuilder.Position = position;
        if (isBold) {
            labelBuilder.Message = StringUtil.AddBoldTags (message);
        } else {
            labelBuilder.Message = message;
        }
        labelBuilder.Height      = height;
        labelBuilder.Width       = width;
        labelBuilder.Font        = ResourceFont.MainFont;
        labelBuilder.FontSize    = fontSize;
        labelBuilder.MaxLine     = 2;
        labelBuilder.Alignment   = NGUIText.Alignment.Center;
        labelBuilder.FontColor   = StringUtil.HexToColor (SiteSettings.SiteColor);

        return labelBuilder;
    }

    /// <summary>
    /// Like the title, but it allows a single line and never adds bold tags; the colour also comes
    /// from the site setting.
    /// </summary>
    private static VFLabelBuilder CreateSubtitleLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20) {
        VFLabelBuilder labelBuilder = new VFLabelBuilder ();
        labelBuilder.NameAndDepth = Depth.Subtitle;
        labelBuilder.Position = position;
        labelBuilder.Message  = message;
        labelBuilder.Height      = height;
        labelBuilder.Width       = width;
        labelBuilder.Font        = ResourceFont.MainFont;
        labelBuilder.FontSize    = fontSize;
        labelBuilder.MaxLine     = 1;
        labelBuilder.Alignment   = NGUIText.Alignment.Center;
        labelBuilder.FontColor   = StringUtil.HexToColor (SiteSettings.SiteColor);

        return labelBuilder;
    }

    /// <summary>
    /// Body text is black rather than the site colour and may wrap to 2 lines. Callers set the
    /// height to 40 or 55 to leave room for that.
    /// </summary>
    private static VFLabelBuilder CreateBodyLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20) {
        VFLabelBuilder labelBuilder = new VFLabelBuilder ();
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Position = position;
        labelBuilder.Message  = message;
        labelBuilder.Height      = height;
        labelBuilder.Width       = width;
        labelBuilder.Font        = ResourceFont.MainFont;
        labelBuilder.FontSize    = fontSize;
        labelBuilder.MaxLine     = 2;
        labelBuilder.Alignment   = NGUIText.Alignment.Center;
        labelBuilder.FontColor   = Color.black;

        return labelBuilder;
    }

    /// <summary>
    /// Plays SE_01 on press. The action is optional; CreatePanel later adds toDestroy to the same
    /// OnClick.
    /// </summary>
    private static VFButtonBuilder CreatePositiveButton(IVFSprite sprite, VFPosition position, Action action = null) {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder ();
        buttonBuilder.NameAndDepth = Depth.PositiveButton;
        buttonBuilder.Sprite       = sprite;
        buttonBuilder.Position     = position;
        buttonBuilder.SE           = ResourceSE.SE_01;

        if (action != null) {
            buttonBuilder.OnClick += action;
        }

        return buttonBuilder;
    }

    /// <summary>
    /// Uses a fixed close sprite and plays SE_02. An optional action runs on click, and an
    /// AddSetting hook applies the pressed scale-up effect to the created GameObject.
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(VFPosition position, Action action = null) {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder ();
        buttonBuilder.NameAndDepth = Depth.CloseButton;
        buttonBuilder.Sprite       = PopUpAtlas.ButtonPopupClose;
        buttonBuilder.Position     = position;
        buttonBuilder.SE           = ResourceSE.SE_02;

        if (action != null) {
            buttonBuilder.OnClick += action;
        }

        buttonBuilder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect (gameObject);
        };

        return buttonBuilder;
    }
}
