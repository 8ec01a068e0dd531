/*
 * Builds the help and settings popups as trees of VF builder objects and then calls Create on the
 * root builder: sound toggles, name editing, web-view pages for FAQ, how-to-play and inquiries,
 * and the data-transfer ID screen. Each popup made by CreatePanel puts a full-screen mask, a
 * background and a close button under one panel, and that panel's IsDestroy reads the shared
 * static IsDestroy flag. CreatePanel clears that flag, and close or transfer actions set it. The
 * transfer screen swaps between a confirm tab and an input tab; each tab polls its own flag and,
 * in AfterDestroy, rebuilds the other tab under PopupBasePanelGameObject. A new ID goes through
 * validation, a yes/no prompt and a TransferDao call, and AfterTransferProcess handles the result.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using LANNEZO.Core;
using LANNEZO.WebView;

public static class HelpAndSettingBuildHelper
{
    /// <summary>
    /// Each member's value is its position counted from Mask = 0, and that value is what
    /// NameAndDepth receives, so inserting or reordering members changes the value of every member
    /// after the change.
    /// </summary>
    private enum Depth
    {
        Mask = 0,
        PopupBackground,
        Text,
        OKButton,
        CloseButton,
        SetButton,
        Charm,
        TrasferCaptionLabel,
        TransferIdLabel,
        SendMailButton,
        InputTransferIdLabel,
        TransferButton,
        CheckBoxButton,
        IsCheckBoxSentence,
        ConfirmTabOffButton,
        InputTabOn,
        InputTabOffButton,
        ConfirmTabOn,
        WebView,
        Button,
    }

    /// <summary>
    /// Shared by the web-view and transfer backgrounds; CloseButtonPosition is the fallback when
    /// CreateCloseButton gets no position.
    /// </summary>
    private static VFPosition PopupPosition = new VFPosition(0f, 13f, 0f);
    private static VFPosition CloseButtonPosition = new VFPosition(5f, -352f, 0f);
    /// <summary>
    /// Width and height given to every web view, so the page fills the large popup background.
    /// </summary>
    private static float PopupWidth = 400;
    private static float PopupHeight = 615;

    /// <summary>
    /// One flag for every panel built by CreatePanel, because each panel's IsDestroy lambda reads
    /// it. Setting it to true therefore targets whichever CreatePanel popups are open at that
    /// moment.
    /// </summary>
    private static bool IsDestroy = false;
    /// <summary>
    /// Tab-swap flags; each is reset to false in its tab's AfterDestroy, so the rebuilt tab does
    /// not see a stale true and vanish at once.
    /// </summary>
    private static bool IsInputTransferDestroy = false;
    private static bool IsConfirmTransferDestroy = false;
    /// <summary>
    /// Set when the input tab's field is built, and read by the transfer button in the same tab to
    /// get the typed value.
    /// </summary>
    private static GameObject TransferIdGameObject = null;
    /// <summary>
    /// Captured by the transfer background's AddSetting; both tab swaps use it as the parent, so
    /// the background must be created before any swap happens.
    /// </summary>
    public static GameObject PopupBasePanelGameObject = null;
    /// <summary>
    /// Initial text of the input field when the input tab is rebuilt; it is cleared after every
    /// transfer attempt, so the field normally reopens blank.
    /// </summary>
    private static string TransferId = string.Empty;

    public static void CreateNameEditPopup()
    {
        NameSettingBuildHelper nameSettingBuildHelper = new NameSettingBuildHelper();
        // Name editing is handed off entirely to NameSettingBuildHelper, and the popup flag is not
        // touched here.
        nameSettingBuildHelper.Create(false);
    }

    public static void CreateBgmSeSettingPopup()
    {
        // The close button sits at y = -112 so it lines up with the 272-high sound settings
        // background.
        VFButtonBuilder closeButton = CreateCloseButton(new VFPosition(0, -112, 0));
        CreatePanel(CreateBgmSeSettingBackground(400, 272), null, closeButton).Create();
    }

    public static void CreateFaqWebViewPopup()
    {
        // The back key stays off while a web view is shown; only the close button's action turns
        // it on again.
        VFSceneManager.IsBackKeyEnabled = false;
        // The action is registered before the button's IsDestroy handler, so the back key is
        // re-enabled before the panel is flagged for removal.
        VFButtonBuilder closeButton = CreateCloseButton(null, () => { VFSceneManager.IsBackKeyEnabled = true; });
        CreatePanel(CreateFaqWebViewBackgroundBuilder(), null, closeButton).Create();
    }

    public static void CreateHowToPlayWebViewPopup()
    {
        VFSceneManager.IsBackKeyEnabled = false;
        VFButtonBuilder closeButton = CreateCloseButton(null, () => { VFSceneManager.IsBackKeyEnabled = true; });
        CreatePanel(CreateHowToPlayWebViewBackgroundBuilder(), null, closeButton).Create();
    }

    public static void CreateInquiryWebViewPopup()
    {
        VFSceneManager.IsBackKeyEnabled = false;
        VFButtonBuilder closeButton = CreateCloseButton(null, () => { VFSceneManager.IsBackKeyEnabled = true; });
        CreatePanel(CreateInquiryWebViewBackgroundBuilder(), null, closeButton).Create();
    }

    public static void CreateConfirmTransferIdPopup()
    {
        VFButtonBuilder closeButton = CreateCloseButton(new VFPosition(0, -340, 0));
        CreatePanel(CreateTransferIdBackgroundBuilder(), null, closeButton).Create();
    }

    private static IVFGameObjectBuilder CreatePanel(
        VFGameObjectBuilder background,
        VFLabelBuilder title = null,
        VFButtonBuilder closeButton = null)
    {
        // Clears any true left over from an earlier close; otherwise the new panel would meet the
        // destroy condition as soon as it is polled.
        IsDestroy = false;

        VFPanelBuilder builder = new VFPanelBuilder();

        builder.NameAndDepth = PanelDepth.PopupControl;
        // The mask is added before the background, so it comes first among the panel's children.
        builder.Children.Add(CreateCommonMask());
        builder.Children.Add(background);

        // The close button becomes a child of the background rather than of the panel, so its
        // position is relative to the background.
        background.Children.Add(closeButton);
        if (title != null)
        {
            builder.Children.Add(title);
        }

        // The lambda reads the static flag each time it runs instead of copying its value, which
        // lets later clicks close this panel.
        builder.IsDestroy = () =>
        {
            return IsDestroy;
        };

        return builder;
    }

    private static VFGameObjectBuilder CreateCommonMask()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = StorySeekGuideAtlas.Mask;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.SpriteType = UIBasicSprite.Type.Sliced;

        return builder;
    }
    /// <summary>
    /// When cl is null the colour comes from the site's hex colour string. The transfer-complete
    /// label passes null and a font size of 24, so it gets the site colour at size 24.
    /// </summary>
    private static VFLabelBuilder CreateCommonLabel(VFPosition position, IVFMessage message, Color? cl = null, int fontSize = 20)
    {
        VFLabelBuilder builder = new VFLabelBuilder();

        builder.NameAndDepth = Depth.Text;
        builder.LocalPosition = position;
        builder.Message = message;
        builder.Height = 200;
        builder.Width = 400;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = fontSize;
        builder.MaxLine = 4;

        if (cl == null)
        {
            builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        }
        else
        {
            builder.FontColor = (Color)cl;
        }

        return builder;
    }

    /// <summary>
    /// With no position the button uses CloseButtonPosition (5, -352). Any extra action runs before
    /// IsDestroy is set, because multicast delegates run in the order they are added.
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(VFPosition position = null, System.Action action = null)
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        if (position == null)
        {
            builder.Position = CloseButtonPosition;
        }
        else
        {
            builder.Position = position;
        }
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        if (action != null)
        {
            builder.OnClick += action;
        }

        builder.OnClick += () =>
        {
            IsDestroy = true;
        };

        return builder;
    }

    /// <summary>
    /// An optional title is nested in the background rather than in the panel, so it is laid out
    /// inside the 400x272 small sprite.
    /// </summary>
    private static VFGameObjectBuilder CreateSmallBackground(VFLabelBuilder title = null)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.PopupBackground;
        builder.Sprite = PopUpAtlas.BgPopupSmall;
        builder.LocalPosition = new VFPosition(0, 50, 0);
        builder.Height = 272;
        builder.Width = 400;
        builder.Animation = new PopupAnimation();
        if (title != null)
        {
            builder.Children.Add(title);
        }

        return builder;
    }

    /// <summary>
    /// The background carries both BGM buttons, both SE buttons and the knight charm, so they
    /// appear and animate as children of the one texture.
    /// </summary>
    private static VFGameObjectBuilder CreateBgmSeSettingBackground(int width, int height)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.PopupBackground;
        builder.Texture= HelpAndSettingTexture.BgBgms;
        builder.Position = new VFPosition(0, 50, 0);
        builder.Height = height;
        builder.Width = width;
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateBgmOnButtonBuilder());
        builder.Children.Add(CreateBgmOffButtonBuilder());
        builder.Children.Add(CreateSeOnButtonBuilder());
        builder.Children.Add(CreateSeOffButtonBuilder());
        builder.Children.Add(CreateRightCharmBuilder(new VFPosition(146.5f, 140, 0)));

        return builder;
    }

    private static IVFGameObjectBuilder CreateRightCharmBuilder(VFPosition position)
    {
        // The callback runs on the created object and sets the widget pivot to Top, so the given
        // position marks the top edge of the charm.
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) =>
        {
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        });

        builder.NameAndDepth = Depth.Charm;
        builder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight;
        builder.Position = position;
        builder.Animation = new CharmRightAnimation();

        return builder;
    }

    private static IVFGameObjectBuilder CreateBgmOnButtonBuilder()
    {
        // Local copy of the setting at build time; the UpdateSprite closure keeps it as the state
        // last drawn.
        bool bgmFlag = UserPrefs.BgmFlag;

        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.SetButton;
        builder.Sprite = bgmFlag ? HelpAndSettingAtlas.ValidOnButton : HelpAndSettingAtlas.InvalidOnButton;
        builder.Position = new VFPosition(-56, 73, 0);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            UserPrefs.BgmFlag = true;
        };
        // Clickable only while BGM is off, so the On button is inactive when it already matches
        // the current setting.
        builder.IsEnabled += () =>
        {
            return UserPrefs.BgmFlag == false;
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // Returns null when nothing changed, and a new sprite only on a change. For example, after
        // Off is pressed BgmFlag becomes false, the cached value true differs, so the cache
        // becomes false and InvalidOnButton is returned.
        builder.UpdateSprite += () =>
        {
            if (bgmFlag == UserPrefs.BgmFlag)
            {
                return null;
            }

            bgmFlag = UserPrefs.BgmFlag;

            return bgmFlag ? HelpAndSettingAtlas.ValidOnButton : HelpAndSettingAtlas.InvalidOnButton;
        };

        // A white disabled colour keeps the inactive button's sprite untinted; the Valid/Invalid
        // sprite alone shows the state.
        builder.Disabled = Color.white;

        return builder;
    }

    private static IVFGameObjectBuilder CreateBgmOffButtonBuilder()
    {
        bool bgmFlag = UserPrefs.BgmFlag;

        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.SetButton;
        // The Off button uses the opposite mapping: with BGM on it shows InvalidOffButton, and it
        // is enabled only while BGM is on.
        builder.Sprite = bgmFlag ? HelpAndSettingAtlas.InvalidOffButton : HelpAndSettingAtlas.ValidOffButton;
        builder.Position = new VFPosition(58, 73, 0);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            UserPrefs.BgmFlag = false;
        };
        builder.IsEnabled += () =>
        {
            return UserPrefs.BgmFlag == true;
        };

        builder.UpdateSprite += () =>
        {
            if (bgmFlag == UserPrefs.BgmFlag)
            {
                return null;
            }

            bgmFlag = UserPrefs.BgmFlag;

            return bgmFlag ? HelpAndSettingAtlas.InvalidOffButton : HelpAndSettingAtlas.ValidOffButton;
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.Disabled = Color.white;
        return builder;
    }

    private static IVFGameObjectBuilder CreateSeOnButtonBuilder()
    {
        // Same pattern as the BGM pair, driven by SeFlag and placed on the lower row at y = -19.
        bool seFlag = UserPrefs.SeFlag;

        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.SetButton;
        builder.Sprite = seFlag ? HelpAndSettingAtlas.ValidOnButton : HelpAndSettingAtlas.InvalidOnButton;
        builder.Position = new VFPosition(-56, -19, 0);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            UserPrefs.SeFlag = true;
        };
        builder.IsEnabled += () =>
        {
            return UserPrefs.SeFlag == false;
        };

        builder.UpdateSprite += () =>
        {
            if (seFlag == UserPrefs.SeFlag)
            {
                return null;
            }

            seFlag = UserPrefs.SeFlag;

            return seFlag ? HelpAndSettingAtlas.ValidOnButton : HelpAndSettingAtlas.InvalidOnButton;
        };

        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.Disabled = Color.white;
        return builder;
    }

    private static IVFGameObjectBuilder CreateSeOffButtonBuilder()
    {
        // Mirror of the SE On button: enabled only while SE is on, and it shows ValidOffButton
        // only while SE is off.
        bool seFlag = UserPrefs.SeFlag;

        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.SetButton;
        builder.Sprite = seFlag ? HelpAndSettingAtlas.InvalidOffButton : HelpAndSettingAtlas.ValidOffButton;
        builder.Position = new VFPosition(58, -19, 0);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            UserPrefs.SeFlag = false;
        };
        builder.IsEnabled += () =>
        {
            return UserPrefs.SeFlag == true;
        };

        builder.UpdateSprite += () =>
        {
            if (seFlag == UserPrefs.SeFlag)
            {
                return null;
            }

            seFlag = UserPrefs.SeFlag;

            return seFlag ? HelpAndSettingAtlas.InvalidOffButton : HelpAndSettingAtlas.ValidOffButton;
        };

        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.Disabled = Color.white;
        return builder;
    }

    /// <summary>
    /// The callback goes to the builder's constructor, so each caller can capture the created
    /// background object; size comes from the large popup sprite.
    /// </summary>
    private static VFGameObjectBuilder CommonWebViewPopupSetting(System.Action<GameObject> callback)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(callback);
        builder.NameAndDepth = Depth.PopupBackground;
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.Position = PopupPosition;

        return builder;
    }

    private static VFGameObjectBuilder CreateFaqWebViewBackgroundBuilder()
    {
        // Filled in by the builder callback and read in OnAnimationEnd, so the web view is created
        // only after the popup animation ends, as a child of the real background object.
        GameObject background = null;
        VFGameObjectBuilder builder = CommonWebViewPopupSetting((gameObject) =>
        {
            background = gameObject;
        });
        builder.Animation = new PopupAnimation();
        builder.OnAnimationEnd = () =>
        {
            CreateFaqWebViewBuilder().Create(background);
        };

        return builder;
    }

    /// <summary>
    /// The web view is transparent over the popup sprite and sized by PopupWidth and PopupHeight;
    /// failed loads go to WebViewUtility.Retry.
    /// </summary>
    private static IVFGameObjectBuilder CreateFaqWebViewBuilder()
    {
        VFWebViewBuilder builder = new VFWebViewBuilder();
        builder.Name = "WebView";
        builder.LocalPosition = new VFPosition(0f, 10f, 0f);
        builder.Url = WebCgi.HelpAndFaq.Url;
        builder.IsTransparent = true;
        builder.UrlScheme = SiteSettings.UrlScheme;
        builder.WebViewHeight = PopupHeight;
        builder.WebViewWidth = PopupWidth;
        builder.OnRetry += WebViewUtility.Retry;
        // The handler is empty, so messages sent from the page are received and ignored.
        builder.OnReceivedMessage += (webViewOperation, dic, message) =>
        {
        };

        return builder;
    }

    private static VFGameObjectBuilder CreateHowToPlayWebViewBackgroundBuilder()
    {
        GameObject background = null;
        VFGameObjectBuilder builder = CommonWebViewPopupSetting((gameObject) =>
        {
            background = gameObject;
        });
        builder.Animation=new PopupAnimation();
        builder.OnAnimationEnd = () =>
        {
            CreateHowToPlayWebViewBuilder().Create(background);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateHowToPlayWebViewBuilder()
    {
        VFWebViewBuilder builder = new VFWebViewBuilder();
        builder.Name = "WebView";
        builder.Url = WebCgi.HowToPlay.Url;
        builder.LocalPosition = new VFPosition(0f, 10f, 0f);
        builder.IsTransparent = true;
        builder.UrlScheme = SiteSettings.UrlScheme;
        builder.WebViewHeight = PopupHeight;
        builder.WebViewWidth = PopupWidth;
        builder.OnRetry += WebViewUtility.Retry;
        builder.OnReceivedMessage += (webViewOperation, dictionary, message) =>
        {
        };

        return builder;
    }

    private static VFGameObjectBuilder   CreateInquiryWebViewBackgroundBuilder()
    {
        GameObject background = null;
        VFGameObjectBuilder builder = CommonWebViewPopupSetting((gameObject) =>
        {
            background = gameObject;
        });
        builder.Animation=new PopupAnimation();
        builder.OnAnimationEnd = () =>
        {
            CreateInquiryWebViewBuilder().Create(background);
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateInquiryWebViewBuilder()
    {
        VFWebViewBuilder builder = new VFWebViewBuilder();
        builder.Name = "WebView";
        // Unlike the FAQ and how-to-play views, the inquiry page loads UrlWithParams rather than
        // Url.
        builder.Url = WebCgi.Inquire.UrlWithParams;
        builder.LocalPosition = new VFPosition(0f, 10f, 0f);
        builder.IsTransparent = true;
        builder.UrlScheme = SiteSettings.UrlScheme;
        builder.WebViewHeight = PopupHeight;
        builder.WebViewWidth = PopupWidth;
        builder.OnRetry += WebViewUtility.Retry;
        builder.OnReceivedMessage += (webViewOperation, dic, message) =>
        {
        };

        return builder;
    }

    /// <summary>
    /// Background of the transfer screen; it starts with the confirm tab as its only child and
    /// records itself in PopupBasePanelGameObject for later tab swaps.
    /// </summary>
    private static VFGameObjectBuilder CreateTransferIdBackgroundBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		
		builder.NameAndDepth = Depth.PopupBackground;
        builder.Texture = HelpAndSettingTexture.BgTrasferPopup;
		builder.Position = PopupPosition;
		builder.Height = 645;
		builder.Width = 442;
		builder.Animation = new PopupAnimation();
		builder.Children.Add(CreateConfirmTransferIdPopupBackgroundBuilder());
		builder.AddSetting += (gameObject)=>{
			PopupBasePanelGameObject = gameObject;
		};
		return builder;
	}
    /// <summary>
    /// Confirm tab: shows the current ID, the mail button and the checkbox. Pressing the input tab
    /// sets IsConfirmTransferDestroy, and once the tab is destroyed AfterDestroy clears the flag
    /// and builds the input tab.
    /// </summary>
    private static IVFGameObjectBuilder CreateConfirmTransferIdPopupBackgroundBuilder(){
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.Position = new VFPosition(-1, -5, 0);
        builder.Texture = HelpAndSettingTexture.BgConfirmTransferId;
		builder.NameAndDepth = Depth.TrasferCaptionLabel;
		builder.Children.Add(CreateConfirmTabOnButtonBuilder());
		builder.Children.Add(CreateInputTabOffButtonBuilder());
		builder.Children.Add(CreateTrasferIdLabelBuilder());
		builder.Children.Add(CreateSendMailButtonBuilder());
		builder.Children.Add(CreateCheckboxButtonBuilder());
		builder.Children.Add(CreateIsCheckedSentenceBuilder());
		
		builder.IsDestroy = () =>
        {
			return IsConfirmTransferDestroy;
		};

		// Clearing the flag before building the replacement matters, because the confirm tab built
		// later by the input tab polls the same flag.
		builder.AfterDestroy += () =>
        {
			IsConfirmTransferDestroy = false;
			CreateInputTransferIdBackgroundBuilder().Create(PopupBasePanelGameObject);
		};
		return builder;
	}
    private static IVFGameObjectBuilder CreateSendMailButtonBuilder(){
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.SendMailButton;
		builder.Sprite = HelpAndSettingAtlas.SendMailButton;
		builder.Position = new VFPosition(1.5f, -50.2f, 0);

		builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
		
		builder.OnClick += () => {
			OpenMailer();
		};

		return builder;
	}
	private static IVFGameObjectBuilder CreateTrasferIdLabelBuilder(){
	    VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.TransferIdLabel;
		// The current transfer ID, shown on one centred line that shrinks to fit 357x48.
		builder.Message = new VFMessage(SessionManager.UserStatus.TrasferId.ToString());
		builder.Position = new VFPosition(5, -2.5f, 0);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 20;
		builder.FontColor = Color.black;
		builder.Width = 357;
		builder.Height = 48;
		builder.Alignment = NGUIText.Alignment.Center;
		builder.MaxLine = 1;
		builder.Overflow = UILabel.Overflow.ShrinkContent;
		return builder;
	}
	private static IVFGameObjectBuilder CreateConfirmTabOnButtonBuilder(){
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.ConfirmTabOn;
		builder.Sprite = HelpAndSettingAtlas.ConfirmTabOn;
		builder.Position = new VFPosition(-85, 247.3f, 0);
		return builder;
	}
	private static IVFGameObjectBuilder CreateInputTabOffButtonBuilder(){
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.InputTabOffButton;
		builder.Sprite = HelpAndSettingAtlas.InputTabOff;
		builder.Position = new VFPosition(109, 240.6f, 0);
		// Only sets the flag; the swap itself happens in the confirm tab's AfterDestroy.
		builder.OnClick += () => {
			IsConfirmTransferDestroy = true;
		};
		builder.SE = ResourceSE.SE_01;
		return builder;
	}
	/// <summary>
	/// The starting texture comes from the saved preference. Clicking flips it, and UpdateTexture
	/// returns the matching texture on every call, unlike the sound buttons, which return null when
	/// nothing changed.
	/// </summary>
	private static IVFGameObjectBuilder CreateCheckboxButtonBuilder(){
		
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.CheckBoxButton;
		if(UserPrefs.IsTransferIdChecked) {
            builder.Texture = StartTexture.CheckboxChecked;
		}else{
            builder.Texture = StartTexture.CheckboxNotChecked;
		}
		builder.Position = new VFPosition(-91, -260, 0);
		
		builder.OnClick += () =>{
			UserPrefs.IsTransferIdChecked = !UserPrefs.IsTransferIdChecked;
		};
		
		builder.UpdateTexture += () =>
        {
			return UserPrefs.IsTransferIdChecked ? StartTexture.CheckboxChecked : StartTexture.CheckboxNotChecked;
		};
		builder.SE = ResourceSE.SE_01;
		return builder;
	}
	private static IVFGameObjectBuilder CreateIsCheckedSentenceBuilder(){
	    VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.IsCheckBoxSentence;
		builder.Position = new VFPosition(2f, -262, 0);
		builder.Width = 250;
        builder.Message = Message.TransferIdChecked;
		return builder;
	}

    public static void OpenMailer()
    {
        // The whole mailto string is escaped in one pass, and the current transfer ID is appended
        // directly after the body text with no separator.
        Application.OpenURL(Uri.EscapeUriString("mailto:"+Message.MailAddressSection.Message + "?subject=" + Message.MailSubjectSection.Message + "&body=" + Message.MailBodySection.Message + SessionManager.UserStatus.TrasferId));
    }

    /// <summary>
    /// Input tab, the mirror of the confirm tab; its field starts with TransferId as it stands when
    /// the tab is built.
    /// </summary>
    private static VFGameObjectBuilder CreateInputTransferIdBackgroundBuilder(){
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.TrasferCaptionLabel;
        builder.Texture = HelpAndSettingTexture.BgInputTransferId;
		builder.Position = new VFPosition(-1, 38, 0);
		builder.Children.Add(CreateConfirmTabOffButtonBuilder());
		builder.Children.Add(CreateInputTabOnButtonBuilder());
		builder.Children.Add(CreateInputTransferIdLabelBuilder(TransferId));
		builder.Children.Add(CreateTransferButtonBuilder());
		
		builder.IsDestroy = () =>{
			return IsInputTransferDestroy;
		};

		builder.AfterDestroy += () =>{
			IsInputTransferDestroy = false;
			CreateConfirmTransferIdPopupBackgroundBuilder().Create(PopupBasePanelGameObject);
		};
		return builder;
	}
	
	private static IVFGameObjectBuilder CreateConfirmTabOffButtonBuilder(){
		
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.ConfirmTabOffButton;
		builder.Sprite = HelpAndSettingAtlas.ConfirmTabOff;
		builder.Position = new VFPosition(-110, 240.6f, 0);
		
		builder.OnClick += () =>{
			IsInputTransferDestroy = true;
		};
		
		builder.Disabled = Color.white;
		builder.SE = ResourceSE.SE_01;
		
		return builder;
	}
	
	private static IVFGameObjectBuilder CreateInputTabOnButtonBuilder(){
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.InputTabOn;
		builder.Sprite = HelpAndSettingAtlas.InputTabOn;
		builder.Position = new VFPosition(86.5f, 247.3f, 0);
		return builder;
	}
	
	/// <summary>
	/// Builds a plain object and adds an NGUI UILabel and UIInput to it in AddSetting, so the field
	/// exists only after creation.
	/// </summary>
	private static IVFGameObjectBuilder CreateInputTransferIdLabelBuilder(string transferId){
		VFGameObjectBuilder builder = new VFGameObjectBuilder ();
		
		builder.LocalPosition = new VFPosition (0f, 30f, 0);
		builder.NameAndDepth = Depth.InputTransferIdLabel;
		builder.Width = 380;
		builder.Height = 40;
		
		int fontSize = 18;
		int characterlimit = 12;
		
		builder.AddSetting += (GameObject gameObject) => {
			TransferIdGameObject = gameObject;
			
			UILabel label = gameObject.AddComponent<UILabel> ();
			BoxCollider tmpCollider = gameObject.GetComponent<BoxCollider> ();

			// A box collider is added only if the object has none. Width and Height are already
			// 380 and 40, so the zero fallbacks (text length times 18, for example 5 characters
			// give 90) apply only if those values change.
			if (tmpCollider == null) {
				if (builder.Width == 0) {
					builder.Width = label.text.Length * fontSize;
				}
				if (builder.Height == 0) {
					builder.Height = fontSize;
				}
				
				VFBuildHelper.AddBoxCollider (gameObject, builder.Width, builder.Height);
			}
			
			label.depth = 10;
			label.bitmapFont = ResourceFont.MainFont.GetUIFont ();
			label.width = builder.Width;
			label.height = builder.Height;
			label.fontSize = fontSize;
			label.fontStyle = FontStyle.Normal;
			label.color = Color.black;
			label.effectColor = Color.black;
			label.effectStyle = UILabel.Effect.None;
			label.alignment = NGUIText.Alignment.Center;
			label.overflowMethod = UILabel.Overflow.ClampContent;
			
			// The input starts from transferId, accepts at most 12 characters and submits on
			// Return; label width and a single line are set again through settingInput.label.
			UIInput settingInput = gameObject.AddComponent<UIInput> ();
			settingInput.label = label;
			settingInput.value = transferId;
			settingInput.inputType = UIInput.InputType.Standard;
			settingInput.onReturnKey = UIInput.OnReturnKey.Submit;
			settingInput.characterLimit = characterlimit;
			
			settingInput.activeTextColor = Color.black;
			settingInput.caretColor = Color.black;
			settingInput.label.color = Color.black;
			
			settingInput.label.width = builder.Width;
			settingInput.label.maxLineCount = 1;
		};

		return builder;
	}
	private static IVFGameObjectBuilder CreateTransferButtonBuilder(){
		
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.TransferButton;
		builder.Sprite = HelpAndSettingAtlas.TransferDataButton;
		builder.Position = new VFPosition(1.5f, 13, 0);
		builder.SE = ResourceSE.SE_01;
		
		builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
		
		// Plain assignment replaces any OnClick handlers already on the builder instead of adding
		// one.
		builder.OnClick = () => {
			
			// Reads the value from the field stored in TransferIdGameObject, so this handler
			// relies on the input field in its own tab having been created.
			UIInput settingInput = TransferIdGameObject.GetComponent<UIInput> ();
			List<string> errorMessages = ValidateTransferId(settingInput.value);
			// Any error closes the transfer popup and shows only the first message; TransferId is
			// cleared when the alert is dismissed.
			if(errorMessages.Count > 0) {
			    IsDestroy = true;
				
				VFMessage errorMessage = new VFMessage(errorMessages[0]);
				PopupBuildHelper.CreateCommonAlertPopup(errorMessage, ()=>{
					TransferId = string.Empty;
				}, PopUpAtlas.CommonMaskBackground);
			}else{
				// The entered ID is stored in the session as TmpTrasferId before the popup closes.
				// TransferId is then cleared right away, so a reopened input tab starts empty.
				TransferId = settingInput.value;
				SessionManager.UserStatus.TmpTrasferId = TransferId;
                IsDestroy = true;
				TransferId = string.Empty;
				
				VFMessage message = new VFMessage(Message.TransferConfirm.Message);
				IVFSprite yesSprite = PopUpAtlas.ButtonPopupYes;
				IVFSprite noSprite = PopUpAtlas.ButtonPopupNO;
				
				PopupBuildHelper.CreateCommonYesNoPopup(
					message,
					yesSprite, 
					noSprite, 
					()=>{
						// Only the Yes answer starts the transfer; the DAO runs with a null
						// argument and passes its result to AfterTransferProcess. No has no
						// handler.
						TransferDao transferDao = new TransferDao((TransferDto result)=>
						{
							AfterTransferProcess(result);
						});
						transferDao.Execute(null);
					}, 
					null,
					PopUpAtlas.CommonMaskBackground);
			}
		};
		
		return builder;
	}
	
	/// <summary>
	/// Both checks run, so the list can hold more than one message, though callers show only the
	/// first. Entering exactly the current transfer ID gives TransferNoChangeFailed. A null value
	/// is not equal to string.Empty, so it passes the first check.
	/// </summary>
	private static List<string> ValidateTransferId(string transferId){
		List<string> errorMessageList = new List<string>();
		
		if(transferId == string.Empty){
			errorMessageList.Add(Message.TransferInputFailed.Message);
		}

		if(SessionManager.UserStatus.TrasferId == transferId){
			errorMessageList.Add(Message.TransferNoChangeFailed.Message);
		}
		return errorMessageList;
	}

    /// <summary>
    /// The status is cast to TransferStatus. OK saves the new DlapUid and transfer ID and shows a
    /// completion panel. NG shows an alert. Any other value shows nothing.
    /// </summary>
    private static void AfterTransferProcess(TransferDto dto)
    {
        // Runs when the completion panel's close button is pressed, before that button's own
        // IsDestroy handler, and then moves to the Start scene.
        Action closeAction = () =>
        {
            TransferId = string.Empty;
            IsDestroy = true;
            Scene.Start.Move();
        };

        switch ((TransferStatus)dto.TransferStatus)
        {
            case TransferStatus.OK:
                // CreatePanel below resets IsDestroy to false, so this true does not close the
                // completion panel being built.
                IsDestroy = true;
                UserPrefs.DlapUid = dto.NewDlapUid;
                SessionManager.UserStatus.TrasferId = dto.NewTransferId;
                VFButtonBuilder closeButton = CreateCloseButton(new VFPosition(0, -102, 0), closeAction);
                CreatePanel(CreateSmallBackground(CreateCommonLabel(new VFPosition(0, 10, 0), Message.TransferComplete, null, 24)), null, closeButton).Create();
                break;
            case TransferStatus.NG:
                VFMessage message = new VFMessage(Message.TransferIdFailed.Message);
                PopupBuildHelper.CreateCommonAlertPopup(message, () =>
                {
                    TransferId = string.Empty;
                }, PopUpAtlas.CommonMaskBackground);
                break;
        }
    }
}
