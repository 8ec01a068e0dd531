/*
 * Builds the main my-page scene: it loads the page data, lays out panels and buttons, shows queued
 * popups and then starts the slide-in animation. The DoubtTwoMypageDao callback in DaoList stores
 * MyPageDto, and PanelList, Init and most builders read it, so they depend on that callback having
 * run first. The menu base and portion panels are built off-screen. Their GameObjects are kept in
 * fields and handed to the effect prefab's animation controller. That controller slides them in
 * once the static IsSlideEffectStart flag is set, which happens after the last popup has been
 * shown. The event and judge buttons run an entry request, download any missing textures, count
 * each completion, and then choose between the download scene and the target scene by comparing
 * saved and session last-update times.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoMyPageScene : AbstractVFScene
{
    #region Property

    #region MyPageDto

    /// <summary>
    /// Assigned only inside the DoubtTwoMypageDao callback in DaoList; every later reader in this
    /// class (panel building, Init, click handlers, balloon text) dereferences it without a null
    /// check.
    /// </summary>
    private MyPageDto MyPageDto { get; set; }

    #endregion

    #region IsSlideEffectStart

    /// <summary>
    /// Static, so it is shared by every instance of this scene. Init or ShowPopupInOrder sets it to
    /// true, and the effect prefab's Update polls it, plays the slide once and sets it back to
    /// false.
    /// </summary>
    public static bool IsSlideEffectStart { get; set; }

    #endregion

    #region DaoList

    protected override IList<IVFDao> DaoList
    {
        get
        {
            // Banner DAOs for the Android my-page banner type are built first; AddDaoList is
            // passed in so the helper can queue further DAOs.
            IList<IVFDao> daoList = BannerBuildHelper.GetDaoList(AddDaoList, new[]
            {
                BannerType.DoubtTwoMypageAndroid,
            });

            // The my-page DAO's callback stores the response. Only when the session says a lead
            // popup is needed does it fetch the popup banner DAOs and hand each one to AddDaoList,
            // so those requests are queued after the my-page data arrives rather than up front.
            daoList.Add(new DoubtTwoMypageDao(myPageDto =>
            {
                MyPageDto = myPageDto;

                if (SessionManager.MyPage.IsLeadPopupNeed)
                {
                    IList<IVFDao> popupBannerList = BannerBuildHelper.GetDaoList(AddDaoList, new[]
                    {
                        BannerType.PopupAndroid
                    });

                    foreach (IVFDao popupBanner in popupBannerList)
                    {
                        AddDaoList(popupBanner);
                    }
                }
            }));

            return daoList;
        }
    }

    #endregion

    #region BGM

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }

    #endregion

    #region PanelBuilderList

    /// <summary>
    /// Panels are listed in this order: header, banner, background, menu base, portion, foreground,
    /// effect, and optionally the return WebView. The effect panel comes after menu base and
    /// portion because its prefab callback reads the BasePanel and PortionPanel fields that those
    /// panels' callbacks assign.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var builderList = new List<IVFPanelBuilder>();

            //共通ヘッダー
            builderList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());

            //バナー
            builderList.Add(BannerBuildHelper.CreateBannerPanel(new[]
            {
                BannerType.DoubtTwoMypageAndroid,
            }));

            //BG
            builderList.Add(CreateBackgroundPanel());

            //MenuBase
            builderList.Add(CreateMenuBasePanel());

            //Portion
            builderList.Add(CreatePortionPanel());

            //Foreground
            builderList.Add(CreateForegroundPanel());

            //エフェクト
            builderList.Add(CreateEffectPanel());

            //遷移して再度マイページに戻るためのWebView
            if (!string.IsNullOrEmpty(MyPageDto.WebViewUrl))
            {
                // Only added when the page data carries a non-empty WebViewUrl; null and "" both
                // skip it.
                builderList.Add(CreateReturnWebViewBuilder());
            }

            return builderList;
        }
    }

    #endregion

    #endregion

    #region Init

    /// <summary>
    /// Set by the menu base panel's creation callback and passed to the animation controller as
    /// BasePanel.
    /// </summary>
    private GameObject BasePanel;
    /// <summary>
    /// Set by the portion panel's creation callback and passed to the animation controller as
    /// PatternPanel.
    /// </summary>
    private GameObject PortionPanel;
    /// <summary>
    /// Assigned by whichever event button builder ran (reject or normal); the effect animation's
    /// end handler plays it only when an event is open, the same condition under which one of those
    /// buttons is added.
    /// </summary>
    private UISpriteAnimationEx SpriteAnim;
    /// <summary>
    /// Position of the next entry to show in MyPageDto.MyPagePopupList; reset to 0 on every Init.
    /// </summary>
    private int PopupIndex;

    /// <summary>
    /// Resets per-visit session flags so later scene branching starts clean, then either starts the
    /// slide animation at once or begins the popup chain, which starts it after the last popup.
    /// </summary>
    public override void Init()
    {
        PopupIndex = 0;

        SessionManager.Story.LoveMeterStartAngle = 0; // マイページスタート時にLoveMeetに渡すAngleを初期化
        SessionManager.Story.IsFromBetweenStory = false; // ストーリー終了時にBetweenストーリーから戻ったかを判定するフラグを初期化
        IsSlideEffectStart = false;
        SessionManager.Shop.IsEventMotedoTabSelect = false; // モテ土ショップSceneに戻る時に、必ずイベント派タブを開かないようにする為
        SessionManager.Event.IsEventSceneDisplay = false; // 浮気探偵表示中フラグ　マイページ時に表示中フラグをオフにしシーン分岐判定が正しくなるようにする
        SessionManager.Story.IsEventAllRouteClearStoryRead = false; // ストーリーの既読情報を持つ浮気探偵のストーリー既読を取得するフラグの初期化
        SessionManager.Story.IsPromotionStoryRead = false; // 予習編感想シェアフラグ
        SessionManager.Story.IsPromotionStoryEnd = false; // 予習編既読フラグ

        // A null or empty popup list skips the chain entirely and lets the next Update of the
        // effect prefab start the slide.
        if (MyPageDto.MyPagePopupList == null || MyPageDto.MyPagePopupList.Count == 0)
        {
            IsSlideEffectStart = true;
        }
        else
        {
            ShowPopupInOrder();
        }
    }

    /// <summary>
    /// Shows one popup per call and passes itself to the popup's Create as the callback, so the
    /// next entry appears only when that popup invokes it. Example with [A, null, B]: index 0
    /// creates A and moves to 1. A's callback finds null at 1, moves to 2 and recurses, creating B
    /// and moving to 3. B's callback sees Count 3 &lt; 4 and sets IsSlideEffectStart.
    /// </summary>
    private void ShowPopupInOrder()
    {
        // Count < PopupIndex + 1 is the same as PopupIndex >= Count, meaning every entry has been
        // handled.
        if (MyPageDto.MyPagePopupList.Count < PopupIndex + 1)
        {
            IsSlideEffectStart = true;
            return;
        }

        // Null entries are stepped over by recursion without waiting for any callback.
        if (MyPageDto.MyPagePopupList[PopupIndex] == null)
        {
            PopupIndex++;
            ShowPopupInOrder();
            return;
        }

        // The index is advanced after Create returns, so the callback path reads the following
        // entry.
        MyPageDto.MyPagePopupList[PopupIndex].Create(ShowPopupInOrder);
        PopupIndex++;
    }

    #endregion

    #region Background

    private enum BackgroundDepth
    {
        Background,
    }

    /// <summary>
    /// Wraps a single centred background texture in the Background-depth panel.
    /// </summary>
    private IVFPanelBuilder CreateBackgroundPanel()
    {
        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Background;

        panelBuilder.Children.Add(CreateBackgroundBuilder());

        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = BackgroundDepth.Background;
        builder.Texture = DoubtTwoMyPageTexture.Background;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);
        return builder;
    }

    #endregion

    #region Banner

    private enum BannerDepth
    {
        Banner,
    }

    #endregion

    #region MenuBase

    public enum MenuBaseDepth
    {
        MenuBase,
        Logo,
        FlickBannerGuide,
        NewsButton,
        StoryMapButton,
        PresentBoxButton,
        HelpButton,
        NewsBadge,
        PresentBoxBadgeBase,
        PresentBoxBadgeLabel,
    }

    /// <summary>
    /// The panel starts at the off-screen position. Its creation callback keeps the GameObject so
    /// that the animation controller can slide it into view later.
    /// </summary>
    private IVFPanelBuilder CreateMenuBasePanel()
    {
        var panelBuilder = new VFPanelBuilder(basePanel =>
        {
            BasePanel = basePanel;
        });
        panelBuilder.NameAndDepth = PanelDepth.Base;
        panelBuilder.LocalPosition = ScreenUtil.OffscreenPosition;

        panelBuilder.Children.Add(CreateMenuBaseBuilder());

        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateMenuBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = MenuBaseDepth.MenuBase;
        builder.Texture = DoubtTwoMyPageTexture.MenuBase;
        builder.LocalPosition = new VFPosition(-80f, -47f, 0f);

        builder.Children.Add(CreateControlPanel());

        return builder;
    }

    private IVFPanelBuilder CreateControlPanel()
    {
        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Control;

        // The flick banner appears only when the list is non-null and non-empty and the user
        // status submission flag is false.
        if (MyPageDto.FlickBannerDtoList != null && MyPageDto.FlickBannerDtoList.Count != 0 && !SessionManager.UserStatus.SubmissionFlag)
        {
            panelBuilder.Children.Add(MyPageFlickBannerHelper.Create(MyPageDto));
        }

        //ニュースボタン
        panelBuilder.Children.Add(CreateNewsButtonBuilder());

        //マップボタン
        panelBuilder.Children.Add(CreateStoryMapButtonBuilder());

        //プレゼントボックスボタン
        panelBuilder.Children.Add(CreatePresentBoxButtonBuilder());

        //ヘルプボタン
        panelBuilder.Children.Add(CreateHelpButtonBuilder());

        //男ズ図鑑ボタン
        panelBuilder.Children.Add(CreateGoOtokozukanButtonBuilder());

        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateLogoBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = MenuBaseDepth.Logo;
        builder.Texture = DoubtTwoMyPageTexture.TitleLogo;
        builder.LocalPosition = new VFPosition(-37f, 298f, 0f);
        return builder;
    }

    /// <summary>
    /// Opens the news display with a null argument; like the other buttons it plays SE_01 and
    /// scales up while pressed.
    /// </summary>
    private IVFGameObjectBuilder CreateNewsButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = MenuBaseDepth.NewsButton;
        builder.Texture = DoubtTwoMyPageTexture.News;
        builder.LocalPosition = new VFPosition(-85f, 106f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick = () =>
        {
            NewsBuildHelper.Create(null);
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateStoryMapButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = MenuBaseDepth.StoryMapButton;
        builder.Texture = DoubtTwoMyPageTexture.StoryMap;
        builder.LocalPosition = new VFPosition(4f, 106f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // The story map scene reads the season and episode type from the session, so both are set
        // before Move.
        builder.OnClick = () =>
        {
            SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
            SessionManager.StoryMap.EpisodeTypeId = 0;
            Scene.DoubtTwoStoryMap.Move();
        };

        // The NEW badge follows a flag supplied by the web response, not local state.
        if (MyPageDto.StoryMapBadgeDisplayFlagFromWeb)
        {
            builder.Children.Add(MyPageBadgeHelper.CreateStoryMapNewBadge());
        }
        return builder;
    }

    private IVFGameObjectBuilder CreatePresentBoxButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = MenuBaseDepth.PresentBoxButton;
        builder.Texture = DoubtTwoMyPageTexture.PresentBox;
        builder.LocalPosition = new VFPosition(-105f, -50f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick = () =>
        {
            ReceiveBoxBuildHelper.Create();

            //チュートリアル
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA00)
            {
                MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00Popup2_1);
            }
        };

        // The receivable badge is shown only for a positive stock count; zero or negative shows
        // none.
        if (SessionManager.MyPage.StockReceivableCount > 0)
        {
            builder.Children.Add(MyPageBadgeHelper.CreatePresentReceivableBadge());
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateHelpButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = MenuBaseDepth.HelpButton;
        builder.Sprite = MyPageAtlas.HelpButton;
        builder.LocalPosition = new VFPosition(-106f, -123f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick = () =>
        {
            Scene.HelpAndSetting.Move();
        };
        return builder;
    }

    /// <summary>
    /// Builds the return WebView at the session's back-view size (cast to int). The URL is the web
    /// root, then the page's relative URL, then the access code suffix.
    /// </summary>
    private IVFPanelBuilder CreateReturnWebViewBuilder()
    {
        var builder = new WebViewBuilder((int) SessionManager.MyPage.BackWebViewSize);
        // If the relative URL already has a query string, every '?' in the access code suffix
        // becomes '&', so for example "a?b=1" followed by a suffix "?k=v" gives "a?b=1&k=v"
        // instead of a second '?'.
        if (MyPageDto.WebViewUrl.Contains("?"))
        {
            builder.Url = ApServer.WebRoot.Path + MyPageDto.WebViewUrl + WebCgi.AccessCodeCommonEncrypt.Replace('?', '&');
        }
        else
        {
            builder.Url = ApServer.WebRoot.Path + MyPageDto.WebViewUrl + WebCgi.AccessCodeCommonEncrypt;
        }
        // Marks the WebView for status updating; the flag is consumed by WebViewBuilder.
        builder.IsStatusUpdate = true;

        return builder;
    }

    #endregion

    #region Potrion

    private enum PortionDepth
    {
        HeroineHair,
    }

    /// <summary>
    /// Like the menu base, this panel starts off-screen and its GameObject is kept for the
    /// animation controller, which receives it as PatternPanel.
    /// </summary>
    private IVFPanelBuilder CreatePortionPanel()
    {
        var panelBuilder = new VFPanelBuilder(portionPanel =>
        {
            PortionPanel = portionPanel;
        });
        panelBuilder.NameAndDepth = PanelDepth.Portion;
        panelBuilder.LocalPosition = ScreenUtil.OffscreenPosition;

        panelBuilder.Children.Add(CreateHeroinePortionBuilder());
        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateHeroinePortionBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = PortionDepth.HeroineHair;
        builder.Texture = DoubtTwoMyPageTexture.HeroinePortion;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);

        return builder;
    }

    #endregion

    #region Foreground

    public enum ForegroundDepth
    {
        StartButtonForeground,

        StartButton,

        AppealTimeButton,
        StaminaBadgeBase,
        StaminaBadgeLabel,
        FeverIconBadgeOn,
        FeverIconBadgeOff,

        NoticeBackground,
        NoticeLabel,

        EventMyPageButton,
        EventOtokozukanButton,

        JudgeButton,
    }

    /// <summary>
    /// The notice bar is added only for a non-empty list. The event button is added only while an
    /// event is open, and its variant is chosen from the reject popup data. The judge button is
    /// always added.
    /// </summary>
    private IVFPanelBuilder CreateForegroundPanel()
    {
        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Foreground;

        if (MyPageDto.NoticeBarDtoList != null && MyPageDto.NoticeBarDtoList.Count != 0)
        {
            panelBuilder.Children.Add(MyPageNoticeBarHelper.Create(MyPageDto));
        }

        //アピールタイムボタン
        panelBuilder.Children.Add(CreateAppealTimeButtonBuilder());

        //スタートボタン
        panelBuilder.Children.Add(CreateStartButtonBuilder());


        //イベントボタン
        if (SessionManager.Event.IsEventOpen)
        {
            // A nonzero UserReaching value selects the reject button, whose click opens the reject
            // popup; zero gives the normal entry button.
            if (MyPageDto.EventRejectPopupDto.UserReaching != 0 ||
                MyPageDto.EventRejectPopupDto.UserReaching != 0)
            {
                panelBuilder.Children.Add(CreateRejectEventMyPageButtonBuilder());
            }
            else
            {
                panelBuilder.Children.Add(CreateGoEventMyPageButtonBuilder());
            }
        }

        //浮気探偵判定ボタン
        panelBuilder.Children.Add(CreateGoJudgeButtonBuilder());

        return panelBuilder;
    }

    /// <summary>
    /// The stamina badge appears only for positive stamina. Both fever icon badges are added when
    /// the fever flag is set. The IsEnabled delegate ties the button's enabled state to the
    /// appeal-time release flag from the web data.
    /// </summary>
    private IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ForegroundDepth.AppealTimeButton;
        builder.Texture = DoubtTwoMyPageTexture.AppealTime;
        builder.LocalPosition = new VFPosition(174, -144);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick = () =>
        {
            Scene.DoubtTwoAppealTime.Move();
        };

        //スタミナバッジ
        if (SessionManager.UserStatus.Stamina > 0)
        {
            builder.Children.Add(MyPageBadgeHelper.CreateStaminaBadge());
        }

        //フィーバー判定バッジ
        if (SessionManager.DoubtTwoAppealTime.FeverStartFlag)
        {
            builder.Children.Add(MyPageBadgeHelper.CreateFeverIconBadgeOn());
            builder.Children.Add(MyPageBadgeHelper.CreateFeverIconBadgeOff());
        }

        builder.IsEnabled += () => MyPageDto.AppealTimeReleaseFlagFromWeb;

        return builder;
    }

    /// <summary>
    /// The texture switches to the event version while an event is open. On click, the web's save
    /// slot flag decides between opening the save slot selection and starting the story directly.
    /// </summary>
    private IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ForegroundDepth.StartButton;
        builder.Texture = SessionManager.Event.IsEventOpen ? DoubtTwoMyPageTexture.EventStartButton : DoubtTwoMyPageTexture.StartButton;
        builder.LocalPosition = new VFPosition(0, -267);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick = () =>
        {
            //セーブスロット機能有効
            if (MyPageDto.SaveSlotFlagFromWeb)
            {
                SaveSlotBuildHelper.Create();
            }
            else
            {
                StoryManager.StartStory();
            }
        };

        return builder;
    }

    /// <summary>
    /// Shares its depth and position with the normal event button, since only one of the two is
    /// ever added. The sprite animation is configured with loop off and paused, so it stays still
    /// until the effect animation ends and plays it once.
    /// </summary>
    private IVFGameObjectBuilder CreateRejectEventMyPageButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ForegroundDepth.EventMyPageButton;
        builder.Sprite = EventRejectButtonAtlas.EventRejectLinkButton;
        builder.LocalPosition = new VFPosition(-242f, -354f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            SpriteAnim = gameObject.AddComponent<UISpriteAnimationEx>();

            var widget = gameObject.GetComponent<UIWidget>();
            // A bottom-left pivot keeps the button anchored at its corner while the animated
            // frames play.
            widget.pivot = UIWidget.Pivot.BottomLeft;

            SpriteAnim.namePrefix = "button_mypage_link_event_reject_";
            SpriteAnim.loop = false;
            SpriteAnim._frames = new[] { 6, 2, 2, 2, 2, 2, 2, 2 };
            SpriteAnim.Pause();
        };

        builder.OnClick = () =>
        {
            EventRejectPopupBuildHelper.Create(MyPageDto.EventRejectPopupDto);
        };
        return builder;
    }

    /// <summary>
    /// Same paused sprite animation as the reject variant with a different name prefix; a click
    /// runs the event entry.
    /// </summary>
    private IVFGameObjectBuilder CreateGoEventMyPageButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ForegroundDepth.EventMyPageButton;
        builder.Sprite = MyPageAtlas.EventLinkButton;
        builder.LocalPosition = new VFPosition(-242f, -354f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            SpriteAnim = gameObject.AddComponent<UISpriteAnimationEx>();

            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.BottomLeft;

            SpriteAnim.namePrefix = "button_mypage_link_event_";
            SpriteAnim.loop = false;
            SpriteAnim._frames = new[] { 6, 2, 2, 2, 2, 2, 2, 2 };
            SpriteAnim.Pause();
        };

        builder.OnClick = () =>
        {
            ExecutEntry();
        };
        return builder;
    }

    /// <summary>
    /// Sends the event entry request. On success it walks Event.TextureList, downloading each
    /// texture that does not exist and counting each existing one directly. The shared callback
    /// counts completions, and only when the count equals the list size does it set the scene flags
    /// and move on. On failure it shows the entry popup instead.
    /// </summary>
    private void ExecutEntry()
    {
        int count = 0;

        var callback = new Action(() =>
        {
            // The download callback ignores its success flag, so a failed download still counts
            // toward the total. With an empty TextureList the loop makes no calls and this check
            // is never reached.
            count++;
            if (count == SessionManager.Event.TextureList.Count)
            {
                SessionManager.Event.IsEventSceneDisplay = true;
                StorySnsPrefs.ResetPrefs(); //見る前にSNS投稿促しのスキップ回数を初期化する
                EvidenceBarPrefs.ResetPrefs(); //見る前に証拠ゲージの増減増減フラグのセーブデータを初期化する

                SessionManager.Story.SeasonId = SeasonId.Event; //浮気探偵のSeasonがセットされていなかったためセットするように修正,

                // A stored time of zero, or one older than the session's LastUpdate, routes
                // through InitDownload with "EventMypage" as the next scene. For example, stored
                // 100 against session 120 downloads first, while stored 120 goes straight to
                // EventMypage.
                long lastUpdate = DownloadPrefs.GetEventLastUpdate();
                if (lastUpdate == 0)
                {
                    SessionManager.Download.NextSceneName = "EventMypage";
                    Scene.InitDownload.Move();
                }
                else if (lastUpdate < SessionManager.Download.LastUpdate)
                {
                    SessionManager.Download.NextSceneName = "EventMypage";
                    Scene.InitDownload.Move();
                }
                else
                {
                    Scene.EventMypage.Move();
                }
            }
        });

        SessionManager.Event.EntryExecuteFlag = false;
        var dao = new EventEntryDao(result =>
        {
            if (result)
            {
                foreach (IVFTexture x in SessionManager.Event.TextureList)
                {
                    if (x.IsExist == false)
                    {
                        var dao2 = new VFDownloadDao(x, delegate(IVFResource resorce, bool ret)
                        {
                            callback();
                        });
                        dao2.Execute();
                    }
                    else
                    {
                        callback();
                    }
                }
            }
            else
            {
                var popup = new EventEntryPopup();
                popup.SetPopupTextureList();
                popup.Create();
            }
        });
        dao.Execute();
    }

    private IVFGameObjectBuilder CreateGoOtokozukanButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ForegroundDepth.EventOtokozukanButton;
        builder.Texture = DoubtTwoMyPageTexture.OtokoZukan;
        builder.LocalPosition = new VFPosition(-92f, 37f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick = () =>
        {
            Scene.OtokoZukan.Move();
        };

        return builder;
    }

    /// <summary>
    /// The texture shows open or closed, and a calculating state overrides both. On click,
    /// calculating does nothing, open runs the judge entry, and otherwise a result-display check
    /// picks the result scene, downloads judge textures and calls MoveJudgeResult.
    /// </summary>
    private IVFGameObjectBuilder CreateGoJudgeButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ForegroundDepth.JudgeButton;
        builder.Texture = SessionManager.Judge.IsJudgeOpen ? DoubtTwoMyPageTexture.JudgeOpenButton : DoubtTwoMyPageTexture.JudgeCloseButton;
        if (SessionManager.Judge.IsJudgeCalculating)
        {
            builder.Texture = DoubtTwoMyPageTexture.JudgeCalculatingButton;
        }
        builder.LocalPosition = new VFPosition(9f, -140f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick = () =>
        {
            if (SessionManager.Judge.IsJudgeCalculating)
            {
                return; //開催中でタップした場合
            }

            if (SessionManager.Judge.IsJudgeOpen)
            {
                //判定はある判定(通常イベント)
                ExecuteJudgeEntry();
            }
            else
            {
                //判定結果画面からきたときはフラグチェックしてエントリーからやり直す
                var dao = new JudgeResultDiaplayCheckDao(isEffectDisplay =>
                {
                    // The next scene name is stored before the downloads start because
                    // MoveJudgeResult, and InitDownload when it is chosen, read it from the
                    // session.
                    if (isEffectDisplay)
                    {
                        SessionManager.Download.NextSceneName = Scene.Name.JudgeResultEffect.ToString();
                    }
                    else
                    {
                        SessionManager.Download.NextSceneName = Scene.Name.JudgeResultMypage.ToString();
                    }

                    // Same counting pattern as the event entry: MoveJudgeResult runs once the
                    // number of callbacks equals the judge texture count, and failed downloads
                    // count too.
                    int count = 0;
                    var callback = new Action(() =>
                    {
                        count++;
                        if (count == SessionManager.Judge.TextureList.Count)
                        {
                            MoveJudgeResult();
                        }
                    });
                    foreach (IVFTexture x in SessionManager.Judge.TextureList)
                    {
                        if (x.IsExist == false)
                        {
                            var dao2 = new VFDownloadDao(x, delegate(IVFResource resorce, bool ret)
                            {
                                callback();
                            });
                            dao2.Execute();
                        }
                        else
                        {
                            callback();
                        }
                    }
                });
                dao.Execute();
            }
        };


        return builder;
    }

    /// <summary>
    /// Sets the judge season and result-display flag, then compares the saved judge update time
    /// with the session's JudgeLastUpdate. Zero or older goes to InitDownload, keeping the
    /// NextSceneName the caller set. Otherwise it moves directly to that named scene.
    /// </summary>
    private void MoveJudgeResult()
    {
        SessionManager.Story.SeasonId = SeasonId.Judge;
        SessionManager.Judge.IsJudgeResultSceneDisplay = true;

        long lastUpdate = DownloadPrefs.GetJudgeLastUpdate();
        if (lastUpdate == 0)
        {
            Scene.InitDownload.Move();
        }
        else if (lastUpdate < SessionManager.Download.JudgeLastUpdate)
        {
            Scene.InitDownload.Move();
        }
        else
        {
            Scene.Move(SessionManager.Download.NextSceneName);
        }
    }

    /// <summary>
    /// Mirrors the event entry for the judge: entry request, then download or count each judge
    /// texture, then the scene decision once all are counted. A failed entry shows the judge entry
    /// popup.
    /// </summary>
    private void ExecuteJudgeEntry()
    {
        int count = 0;

        var callback = new Action(() =>
        {
            count++;
            if (count == SessionManager.Judge.TextureList.Count)
            {
                SessionManager.Judge.IsJudgeSceneDisplay = true;
                StorySnsPrefs.ResetPrefs(); //見る前にSNS投稿促しのスキップ回数を初期化する
                EvidenceBarPrefs.ResetPrefs(); //見る前に証拠ゲージの増減増減フラグのセーブデータを初期化する

                SessionManager.Story.SeasonId = SeasonId.Judge;

                // Same rule as the event entry: a stored time of zero or one older than
                // Download.JudgeLastUpdate goes through InitDownload with JudgeMypage as the next
                // scene.
                long lastUpdate = DownloadPrefs.GetJudgeLastUpdate();
                if (lastUpdate == 0)
                {
                    SessionManager.Download.NextSceneName = Scene.Name.JudgeMypage.ToString();
                    Scene.InitDownload.Move();
                }
                else if (lastUpdate < SessionManager.Download.JudgeLastUpdate)
                {
                    SessionManager.Download.NextSceneName = Scene.Name.JudgeMypage.ToString();
                    Scene.InitDownload.Move();
                }
                else
                {
                    Scene.JudgeMypage.Move();
                }
            }
        });

        SessionManager.Judge.EntryExecuteFlag = false;
        var dao = new JudgeEntryDao(result =>
        {
            if (result)
            {
                // ダウンロード
                foreach (IVFTexture x in SessionManager.Judge.TextureList)
                {
                    if (x.IsExist == false)
                    {
                        var dao2 = new VFDownloadDao(x, delegate (IVFResource resorce, bool ret)
                        {
                            callback();
                        });
                        dao2.Execute();
                    }
                    else
                    {
                        callback();
                    }
                }
            }
            else
            {
                var popup = new JudgeEntryPopup();
                popup.SetPopupTextureList();
                popup.Create();
            }
        });
        dao.Execute();
    }

    #endregion

    #region Effect

    /// <summary>
    /// Uses a literal name and depth 2 rather than the PanelDepth values used by the other panels.
    /// </summary>
    private IVFPanelBuilder CreateEffectPanel()
    {
        var panelBuilder = new VFPanelBuilder();

        panelBuilder.Name = "EffectAnimation";
        panelBuilder.Depth = 2;

        panelBuilder.Children.Add(CreateMyPageEffectPrefabBuilder());

        return panelBuilder;
    }

    /// <summary>
    /// The prefab's creation callback finds the animation controller, gives it the off-screen base
    /// and portion panels, and hooks the end of the intro animation. Update then polls
    /// IsSlideEffectStart every frame to trigger the slide.
    /// </summary>
    private IVFGameObjectBuilder CreateMyPageEffectPrefabBuilder()
    {
        DoubtTwoMypageAnimationController controller = null;

        var builder = new VFPrefabBuilder(gameObject =>
        {
            controller = gameObject.GetComponent<DoubtTwoMypageAnimationController>();
            controller.BasePanel = BasePanel;
            controller.PatternPanel = PortionPanel;

            var vfAnimationController = gameObject.GetComponentInChildren<VFAnimationController>();
            vfAnimationController.OnAnimationEnd = () =>
            {
                if (SessionManager.Event.IsEventOpen)
                {
                    // Starts the event button's paused sprite animation and the event balloon.
                    // SpriteAnim is only non-null when an event button was built, which uses this
                    // same IsEventOpen condition.
                    SpriteAnim.Play();

                    MyPageEventButtonBalloonBuildHelper.Create(MyPageDto.EventTermNoticeBalloonText,
                        MyPageDto.EventTermNoticeBalloonImageFile); //イベント開催の吹き出し
                    MyPageEventButtonBalloonBuildHelper.Controller.PlayStart(); //イベント開催の吹き出し開始
                }

                //開催中または集計中はバルーンを表示
                if (SessionManager.Judge.IsJudgeOpen || SessionManager.Judge.IsJudgeCalculating)
                {
                    MyPageJudgeButtonBalloonBuildHelper.Create(MyPageDto.JudgeTermNoticeBalloonText,
                        MyPageDto.JudgeTermNoticeBalloonImageFile);
                    MyPageJudgeButtonBalloonBuildHelper.Controller.PlayStart(); //浮気探偵判定開催中の吹き出し開始
                }
            };
        });
        builder.Prefab = new DoubtTwoMypageEffectPrefab();
        builder.Name = "DoubtTwoMyPageEffectPrefab";
        // Does nothing until the flag is set. It then plays the slide, shows the tutorial once if
        // the saved preference asks for it and clears that preference, and clears the flag so the
        // slide is not restarted on the next frame.
        builder.Update += () =>
        {
            if (!IsSlideEffectStart)
            {
                return;
            }

            controller.PlaySlide();

            //チュートリアルフラグが立っているかのチェック
            if (DoubtTwoMyPagePrefs.IsTutorialShow)
            {
                //ここでチュートリアルのビルダーを呼び出す
                DoubtTwoMypageTutorial.CreatePanelBuilder().Create();
                DoubtTwoMyPagePrefs.IsTutorialShow = false;
            }

            IsSlideEffectStart = false;
        };

        return builder;
    }
    #endregion
}
