/*
 * Builds the mobile menu panel from a tree of builders and animates it with a small static state
 * machine. Create assembles a panel that holds the menu background, its icon buttons and a mask
 * covering the body area. Building the background also sets the shared Position, DisplayPositionY
 * and WaitingPositionY, so Create must run before Show. The background's UpdatePosition callback
 * reads Status and moves Position toward the shown or parked Y. Show, Hide, the close button and
 * the mask only set Status, and the callback then carries out the motion on later calls.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>モバイルメニューのビルダを提供します。</summary>
public static class MobileMenuBuildHelper
{
    #region Private enum

    /// <summary>
    /// These values are passed as NameAndDepth. By declaration order Mask is 0 and CloseButton is
    /// 8.
    /// </summary>
    private enum Depth : int
    {
        Mask,
        Background,
        StorySnsIcon,
        StoryChatIcon,
        NotesIcon,
        WhoIsDoubtIcon,
        CharaProfileIcon,
        HowToPlayIcon,
        CloseButton,
    }

    #endregion
    #region Public enum
    
    /// <summary>モバイルメニューのステータスです。</summary>
    public enum MobileMenuStatus
    {
        /// <summary>
        /// In Waiting the callback parks the menu and clears IsMaskEnabled. SlideIn and SlideOut
        /// move the menu on each call. Apparent has no branch, so Position stays where SlideIn
        /// clamped it.
        /// </summary>
        Waiting,
        SlideIn,
        Apparent,
        SlideOut,
    }

    #endregion
    #region Private constant

    /// <summary>疑わしきはチュートリアルの製作の章です。</summary>
    private const int DoubtPrologueEpisodeId = 1;
    /// <summary>アイコン位置左X位置。</summary>
    private const float LeftIconPositionX = -129f;
    /// <summary>アイコン位置中央X位置。</summary>
    private const float CenterIconPositionX = 0f;
    /// <summary>アイコン位置右X位置。</summary>
    private const float RightIconPositionX = 129f;
    /// <summary>アイコン位置上Y位置。</summary>
    private const float UpperIconPositionY = 90f;
    /// <summary>アイコン位置下げY位置。</summary>
    private const float DownerIconPositionY = -35F;
    /// <summary>スライド速度。</summary>
    private const float SlideSpeed = 1000f;
    /// <summary>モバイルの表示高さ。</summary>
    private const float MobileDisplayHeight = 364f;
    /// <summary>基準となる座標 0.0f。</summary>
    private const float PositionDefaultZero = 0f;

    #endregion

    /// <summary>現在のモバイルメニューの位置です。</summary>
    private static VFPosition Position;
    /// <summary>モバイルメニューの表示座標Yです。</summary>
    private static float DisplayPositionY;
    /// <summary>モバイルメニューの非表示時の座標Yです。</summary>
    private static float WaitingPositionY;

    /// <summary>モバイルメニューのステータスを取得または設定します。</summary>
    public static MobileMenuBuildHelper.MobileMenuStatus Status { get; set; }
    /// <summary>このフィールドが真（TRUE）のとき、マスクされます。</summary>
    public static bool IsMaskEnabled { get; set; }

    /// <summary>モバイルメニューを構築します。</summary>
    public static void Create()
    {
        // Building the tree starts the menu in Waiting, which is its parked, hidden state.
        CreateBackgroundPanel().Create();
        Status = MobileMenuStatus.Waiting;
    }

    /// <summary>モバイルメニューを表示します。</summary>
    public static void Show()
    {
        // Resetting Y first means each slide-in starts from the parked spot, even if Show is
        // called while a slide-out is still running.
        Position.Y = WaitingPositionY;
        Status = MobileMenuStatus.SlideIn;
    }

    /// <summary>モバイルメニューを非表示にします。</summary>
    public static void Hide()
    {
        // The callback lowers the menu until Y reaches WaitingPositionY. It then switches to
        // Waiting and restores the footer buttons.
        Status = MobileMenuStatus.SlideOut;
    }

    /// <summary>モバイルメニューの背景パネルを作成します。</summary>
    private static IVFPanelBuilder CreateBackgroundPanel()
    {
        var builder = new VFPanelBuilder();
            builder.NameAndDepth = PanelDepth.MobileMenu;
            // The background is added before the mask. The mask still gets the lower depth value,
            // because Depth.Mask is 0.
            builder.Children.Add(CreateMobileBackgroundBuilder());
            builder.Children.Add(CreateMaskBuilder());
        return builder;
    }

    /// <summary>モバイルメニューのビルダを作成します。</summary>
    private static IVFGameObjectBuilder CreateMobileBackgroundBuilder()
    {
        // The parked Y sits one menu height plus 10 below the shown Y. For example, -236.5 - 364 -
        // 10 = -610.5, so the menu starts fully below its shown position.
        DisplayPositionY = -236.5F;
        WaitingPositionY = DisplayPositionY - MobileDisplayHeight - 10F;
        // The menu starts at the parked Y. The UpdatePosition callback below reads and writes this
        // shared static Position.
        Position = new VFPosition(PositionDefaultZero, WaitingPositionY, PositionDefaultZero);

        var builder = new VFGameObjectBuilder();
            builder.NameAndDepth = Depth.Background;
            builder.Sprite = MobileMenuAtlas.Background;
            builder.Height = (int)MobileDisplayHeight;
            builder.Width = (int)ScreenUtil.DisplayWidth;
            builder.LocalPosition = Position;
            builder.Children.Add(CreateCloseButtonBuilder());
            builder.Children.Add(CreateStorySnsIconBuilder());
            builder.Children.Add(CreateStoryChatIconBuilder());
            builder.Children.Add(CreateNotesIconBuilder());
            // The who-is-doubt icon is added only in a doubt season, and only before the promotion
            // story is read. The flags are checked here at build time, so a later flag change
            // takes effect only on a rebuild.
            if (SessionManager.Story.IsDoubtSeason && !SessionManager.Story.IsPromotionStoryRead)
            {
                builder.Children.Add(CreateWhoisdoubtIconBuilder());
            }
            // The character profile icon is left out once the all-route clear story or the
            // promotion story has been read.
            if (!SessionManager.Story.IsEventAllRouteClearStoryRead && !SessionManager.Story.IsPromotionStoryRead)
            {
                builder.Children.Add(CreateCharaProfileIconBuilder());
            }
            // The how-to-play icon is always added. Its slot depends on the same story flags that
            // decide the two icons above.
            builder.Children.Add(CreateHowtoplayIconBuilder());

            // Movement is scaled by Time.deltaTime times SlideSpeed. At 1000 units per second, a
            // 0.016 s step moves 16 units, so the 374-unit trip takes about 0.37 s.
            builder.UpdatePosition += () =>
            {
                switch (Status)
                {
                    case MobileMenuStatus.SlideIn:
                        // A step may overshoot DisplayPositionY. The next call then takes the else
                        // branch and clamps Y back to the shown position.
                        if (Position.Y < DisplayPositionY)
                        {
                            Position.Y += Time.deltaTime * SlideSpeed;
                        }
                        else
                        {
                            Position.Y = DisplayPositionY;
                            Status = MobileMenuStatus.Apparent;
                            // During the TD04 tutorial step, finishing the slide-in moves the
                            // tutorial on to its next arrow.
                            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD04)
                            {
                                StoryTutorialHelper.SetTutorialNumber(StoryTutorialHelper.TutorialStory.TD04Arrow2);
                            }
                        }
                        break;
                    case MobileMenuStatus.SlideOut:
                        // Slide-out is not clamped here. Once Y is at or below WaitingPositionY
                        // the state becomes Waiting, and the Waiting branch snaps Y to the parked
                        // value on the next call.
                        if (WaitingPositionY < Position.Y)
                        {
                            Position.Y -= Time.deltaTime * SlideSpeed;
                        }
                        else
                        {
                            Status = MobileMenuStatus.Waiting;
                            FooterBuildHelper.RevertFooterButtonsState();
                        }
                        break;
                    // While the menu is Waiting, every call forces the parked Y and turns the mask
                    // off.
                    case MobileMenuStatus.Waiting: Position.Y = WaitingPositionY; IsMaskEnabled = false; break;
                }
                return Position;
            };
        return builder;
    }

    /// <summary>Close ボタン ビルダーを作成します。</summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var builder = new VFButtonBuilder();
            builder.NameAndDepth = Depth.CloseButton;
            builder.Sprite = MobileMenuAtlas.CloseButton;
            // The close button has a fixed position above the icon grid. The upper grid row uses Y
            // 90, with X at -129, 0 and 129.
            builder.LocalPosition = new VFPosition(0f, 170F, 0f);
            builder.SE = ResourceSE.SE_02;
            builder.OnClick += () =>
            {
                // Closing only starts the slide-out. The footer is restored when the slide
                // finishes.
                Status = MobileMenuStatus.SlideOut;
            };
        return builder;
    }

    /// <summary>ストーリーＳＮＳのアイコン ビルダーを作成します。</summary>
    private static IVFGameObjectBuilder CreateStorySnsIconBuilder()
    {
        var builder = new VFButtonBuilder();
            builder.NameAndDepth = Depth.StorySnsIcon;
            builder.Sprite = MobileMenuAtlas.StorySnsIcon;
            builder.LocalPosition = new VFPosition(LeftIconPositionX, UpperIconPositionY, 0f);
            builder.SE = ResourceSE.SE_01;
            builder.OnClick += () =>
                {
                    // This repeats the IsEnabled check, so a click does nothing when no SNS script
                    // name is set.
                    if (!string.IsNullOrEmpty(SessionManager.Story.StorySnsScriptFileName))
                    {
                        SessionManager.StorySns.IsSearch = false;
                        // The search flag and the saved prefs are reset before the scene change.
                        StorySnsPrefs.ResetPrefs();
                        Scene.StorySns.Move();
                    }
                };
            builder.IsEnabled += () =>
                {
                    return !string.IsNullOrEmpty(SessionManager.Story.StorySnsScriptFileName);
                };
        return builder;
    }

    /// <summary>ストーリーチャットのアイコン ビルダーを作成します。</summary>
    private static IVFGameObjectBuilder CreateStoryChatIconBuilder()
    {
        var builder = new VFButtonBuilder();
            builder.NameAndDepth = Depth.StoryChatIcon;
            builder.Sprite = MobileMenuAtlas.StoryChatIcon;
            builder.LocalPosition = new VFPosition(CenterIconPositionX, UpperIconPositionY, 0f);
            builder.SE = ResourceSE.SE_01;
            builder.OnClick += () =>
            {
                // The icon is disabled only when both the story chat and group chat script names
                // are empty. Story chat takes precedence, and the group-chat-only case opens the
                // DoubtTwoStoryChat scene.
                if (string.IsNullOrEmpty(SessionManager.Story.StoryChatScriptFileName) && string.IsNullOrEmpty(SessionManager.Story.GroupChatScriptFileName))
                {
                    return;
                }

                // チュートリアル時はストーリーチャットがなく、グループチャットしかない応用が必要

                if (!string.IsNullOrEmpty(SessionManager.Story.StoryChatScriptFileName))
                {
                    SessionManager.StoryChatTalk.IsSearch = false;
                    Scene.StoryChat.Move();
                }
                else
                {
                    SessionManager.DoubtTwoStoryChatTalk.IsSearch = false;
                    Scene.DoubtTwoStoryChat.Move(); // 疑わしきは2の世界構造 分岐
                }
            };
            builder.IsEnabled += () =>
            {
                return
                    !string.IsNullOrEmpty(SessionManager.Story.StoryChatScriptFileName) ||
                    !string.IsNullOrEmpty(SessionManager.Story.GroupChatScriptFileName);
            };
        return builder;
    }

    /// <summary>気になるメモのアイコン ビルダーを作成します。</summary>
    private static IVFGameObjectBuilder CreateNotesIconBuilder()
    {
        var builder = new VFButtonBuilder();
            builder.NameAndDepth = Depth.NotesIcon;
            builder.Sprite = MobileMenuAtlas.NotesIcon;
            builder.LocalPosition = new VFPosition(RightIconPositionX, UpperIconPositionY, 0f);
            builder.SE = ResourceSE.SE_01;
            builder.OnClick += () =>
                {
                    if (!string.IsNullOrEmpty(SessionManager.Story.StoryMemoScriptFileName))
                    {
                        // Notes open over the current scene. All footer buttons are disabled, the
                        // memo display is built, and the menu drops straight to Waiting without
                        // sliding and without reverting the footer.
                        FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.AllButtonsDisableState);
                        MemoDisplayBuildHelper.Create();
                        Status = MobileMenuStatus.Waiting;
                    }
                    // This block sits outside the memo check, so during TD04 the tutorial advances
                    // even when no memo script name is set.
                    if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD04)
                    {
                        StoryTutorialHelper.SetTutorialNumber(StoryTutorialHelper.TutorialStory.TD04Popup2_1);
                    }
                };
            builder.IsEnabled += () =>
            {
                return !string.IsNullOrEmpty(SessionManager.Story.StoryMemoScriptFileName);
            };
        return builder;
    }

    /// <summary>疑わしきメンのアイコン ビルダーを作成します。</summary>
    private static IVFGameObjectBuilder CreateWhoisdoubtIconBuilder()
    {
        var builder = new VFButtonBuilder();
            builder.NameAndDepth = Depth.WhoIsDoubtIcon;
            builder.Sprite = MobileMenuAtlas.WhoisdoubtIcon;
            // This icon uses its own coordinates, (-127, -33), instead of the grid constants.
            builder.LocalPosition = new VFPosition(-127F, -33F, 0f);
            builder.SE = ResourceSE.SE_01;
            builder.OnClick += () =>
            {
                DoubtMenCatalogBuildHelper.Create();
                // Setting Waiting hides the menu at once, and the footer is not reverted on this
                // path.
                Status = MobileMenuStatus.Waiting;
            };
            builder.IsEnabled += () =>
            {
                // The icon is enabled outside episode 1 only when the catalog file exists in the
                // persistent download directory. The catalog name is formatted with EpisodeId - 1,
                // so episode 3 looks for the file formatted with 2.
                return
                    SessionManager.Story.EpisodeId != DoubtPrologueEpisodeId &&
                    System.IO.File.Exists(VFDownloadDirectory.Persistent.Path + "/" + string.Format(DoubtMenCatalogBuildHelper.CatalogFileName, SessionManager.Story.EpisodeId - DoubtPrologueEpisodeId));
            };
        return builder;
    }

    /// <summary>キャラクタプロフィールのアイコン ビルダーを作成します。</summary>
    private static IVFGameObjectBuilder CreateCharaProfileIconBuilder()
    {
        var builder = new VFButtonBuilder();
            builder.NameAndDepth = Depth.CharaProfileIcon;
            builder.Sprite = MobileMenuAtlas.CharaProfileIcon;
            builder.LocalPosition = new VFPosition(0f, DownerIconPositionY, 0f);
            builder.SE = ResourceSE.SE_01;
            builder.OnClick += () =>
            {
                // DoubtTwo opens its own profile URL. Every other season, including Judge and any
                // unlisted value, opens the common story profile URL.
                switch (SessionManager.Story.SeasonId)
                {
                    case SeasonId.DoubtPart:
                    case SeasonId.LovePart:
                        WebViewPopupBuildHelper.Create(WebCgi.StoryCharacterProfile.Url);
                        break;
                    case SeasonId.DoubtTwo:
                        // 疑わしきは2の世界構造 分岐
                        WebViewPopupBuildHelper.Create(WebCgi.DoubtTwoStoryCharacterProfile.Url);
                        break;
                    case SeasonId.Judge:
                    default:
                        WebViewPopupBuildHelper.Create(WebCgi.StoryCharacterProfile.Url);
                        break;
                }
                // Unlike the notes, who-is-doubt and how-to-play handlers, this one also reverts
                // the footer when it hides the menu.
                Status = MobileMenuStatus.Waiting;
                FooterBuildHelper.RevertFooterButtonsState();
            };
        return builder;
    }

    /// <summary>あそびかたのアイコン ビルダーを作成します。</summary>
    private static IVFGameObjectBuilder CreateHowtoplayIconBuilder()
    {
        var builder = new VFButtonBuilder();
            builder.NameAndDepth = Depth.HowToPlayIcon;
            builder.Sprite = MobileMenuAtlas.HowtoplayIcon;
            // How-to-play takes the free slot in the lower row. After the all-route clear story it
            // goes in the center, since the profile icon is absent. After the promotion story it
            // goes on the left. In a doubt season it goes on the right, because who-is-doubt is on
            // the left and the profile is in the center. Otherwise it goes on the left, next to
            // the centered profile.
            if (SessionManager.Story.IsEventAllRouteClearStoryRead)
            {
                builder.LocalPosition = new VFPosition(0f, DownerIconPositionY, 0f);
            }
            else if (SessionManager.Story.IsPromotionStoryRead)
            {
                builder.LocalPosition = new VFPosition(LeftIconPositionX, DownerIconPositionY, 0f);
            }
            else if (SessionManager.Story.IsDoubtSeason)
            {
                builder.LocalPosition = new VFPosition(RightIconPositionX, DownerIconPositionY, 0f);
            }
            else
            {
                builder.LocalPosition = new VFPosition(LeftIconPositionX, DownerIconPositionY, 0f);
            }
            builder.SE = ResourceSE.SE_01;
            builder.OnClick += () =>
            {
                HowToPlayBuildHelper.Create();
                // Switching straight to Waiting hides the menu without a slide, and the footer is
                // left as it is.
                Status = MobileMenuStatus.Waiting;
            };
        return builder;
    }

    /// <summary>メニューの外部をマスクするパネル ビルダーを作成します。</summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Each build starts with the mask off. The Waiting branch of the callback also clears it
        // on every call.
        IsMaskEnabled = false;
        var builder = new VFButtonBuilder();
            builder.NameAndDepth = Depth.Mask;
            // The mask spans the full display width and the body area height, so it catches taps
            // outside the menu.
            builder.LocalPosition = ScreenUtil.BodyAreaPosition;
            builder.Height = (int)ScreenUtil.BodyAreaHeight;
            builder.Width = (int)ScreenUtil.DisplayWidth;
            // The mask's enabled state is read from IsMaskEnabled each time it is queried.
            builder.IsEnabled = () => { return IsMaskEnabled; };
            builder.OnClick += () =>
            {
                // Tapping the mask starts the same slide-out as the close button.
                Status = MobileMenuStatus.SlideOut;
            };
            builder.OnFlick += (VFFlickDirection direction) =>
                {
                    // Only a downward flick closes the menu. Flick type TopBottom with a threshold
                    // of 20 limits which gestures reach this handler.
                    switch (direction)
                    {
                        case VFFlickDirection.Bottom: Status = MobileMenuStatus.SlideOut; break;
                    }
                };
            builder.FlickType = VFFlickType.TopBottom;
            builder.FlickThreshold = 20f;
        return builder;
    }
}
