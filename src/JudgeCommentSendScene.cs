/*
 * Builds the judge-comment screen: header, footer, background, the user's age and job strip, two
 * tabs, and one body that is either the send view or the list of received comments. The DAOs in
 * DaoList deliver the story open date and the comment list through callbacks into fields that the
 * bodies read when they are built. SessionManager.Judge.IsCommentSendingDisplay picks the tab and
 * body. Clicking the unselected tab raises IsSceneBasePanelDestroy, the base panel's IsDestroy
 * check returns it, and AfterDestroy flips the display flag and builds a fresh base panel. The
 * comment list pairs a scroll view with a scrollbar prefab through two static GameObject fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class JudgeCommentSendScene : AbstractVFScene
{
    private enum Depth
    {
        Background,
        TabBackground,
        ProfileBackground,
        Logo,
        TabOff,
        TabOn,
        Body,
        ScrollViewParent,
        Icon,
        CommentParent,
        CommentBar,
        CommentBg,
        Label,
        Button,
        ScrollbarPrefab
    }

    private enum Scroll
    {
        Line,
        selectLabel,
        Comment
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    /// <summary>
    /// Returns a new list on each read: the common header, a NotStory footer with all buttons
    /// enabled, then the scene's base panel. The base panel reads session state at the moment this
    /// property is read.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            IList<IVFPanelBuilder> list = new List<IVFPanelBuilder>();

            list.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            list.Add(FooterBuildHelper.CreateFooterPanel(
                FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
            list.Add(CreateSceneBasePanelBuilder());
            return list;
        }
    }

    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> list = new List<IVFDao>();

            // The send-tab DAO returns the open date as a string. DateTime.Parse uses the current
            // culture and throws a FormatException if the text cannot be parsed.
            list.Add(new JudgeCommentSendTabDao(
                delegate(string result)
                {
                    CommentStoryOpenDate = DateTime.Parse(result);
                }));

            // The list may arrive null or empty. CreateCommentConfirmBodyBuilder checks for both
            // before anything indexes it.
            list.Add(new JudgeCommentListTabDao(
                delegate(IList<CommentInfoDto> commentList)
                {
                    CommentList = commentList;
                }));
            return list;
        }
    }

    /// <summary>
    /// Filled by the DaoList callback and replaced by the confirm tab's click.
    /// CreatePopUpScrollBuilder and CreateCommentParentBuilder index it directly, so they run only
    /// on the non-empty branch.
    /// </summary>
    private IList<CommentInfoDto> CommentList;
    /// <summary>
    /// Stays at DateTime.MinValue if the send-tab DAO never calls back. The label would then read
    /// "1月1日 0:00".
    /// </summary>
    private DateTime CommentStoryOpenDate;
    /// <summary>
    /// The base panel's IsDestroy handler polls this flag. Tab clicks set it true, and AfterDestroy
    /// resets it to false before rebuilding, so the new panel is not torn down as soon as it is
    /// made.
    /// </summary>
    private bool IsSceneBasePanelDestroy = false;
    /// <summary>
    /// Static, so it is shared by every instance of the scene. The scroll view's creation callback
    /// stores its object here, and the scrollbar's AddSetting reads it to link the two, so the
    /// scroll view must exist before the scrollbar is set up.
    /// </summary>
    static GameObject ScrollObject;
    static GameObject ScrollbarPrefabObject;

    /// <summary>
    /// シーンをロードした場合に最初に初期化する場合のメソッド
    /// </summary>
    public override void Init()
    {
        // The first tab follows IsCommentTermEnd: true opens the send tab, false opens the confirm
        // tab.
        SessionManager.Judge.IsCommentSendingDisplay = SessionManager.Judge.IsCommentTermEnd;
    }

    /// <summary>
    /// Children are added in this order: background, profile strip, tabs, body. The body branch
    /// reads the display flag once, at build time.
    /// </summary>
    IVFPanelBuilder CreateSceneBasePanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateUserProfileBuilder());
        //タブ（投稿枠・確認枠)
        builder.Children.Add(CreateTabAreaBuilder());

        if (SessionManager.Judge.IsCommentSendingDisplay)
        {
            //投稿枠
            builder.Children.Add(CreateCommentSendBodyBuilder());
        }
        else
        {
            //確認枠
            builder.Children.Add(CreateCommentConfirmBodyBuilder());
        }

        //タブ切り替え
        builder.IsDestroy += delegate
        {
            // This handler only reports the flag; the destroy itself is triggered by whatever
            // polls IsDestroy.
            return IsSceneBasePanelDestroy;
        };
        builder.AfterDestroy += delegate
        {
            // Reset first, or the rebuilt panel would read true from IsDestroy and be destroyed
            // again at once.
            IsSceneBasePanelDestroy = false;
            //変更後のステータスを代入
            SessionManager.Judge.IsCommentSendingDisplay = !SessionManager.Judge.IsCommentSendingDisplay;
            // Calls Create directly instead of returning through PanelList, so only the base panel
            // is replaced and the header and footer stay. The new builder attaches its own
            // IsDestroy and AfterDestroy handlers, which keeps the toggling repeatable.
            CreateSceneBasePanelBuilder().Create();
        };
        return builder;
    }

    #region 背景
    IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.Texture = JudgeCommentSendTexture.JudgeCommentSendBackground;
        builder.NameAndDepth = Depth.Background;
        return builder;
    }

    IVFGameObjectBuilder CreateUserProfileBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ProfileBackground;
        builder.Position = new VFPosition(-30f, 197f, 0f);

        // The profile counts as undefined when the age is 0 or the job is null or empty. In that
        // case no background texture is set and only the prompt label is shown. The same test
        // appears in the button builder and in the send click.
        if (SessionManager.UserStatus.Age == 0 || string.IsNullOrEmpty(SessionManager.UserStatus.Job))
        {
            builder.Children.Add(CreateNotDefineProfileLabelBuilder());
        }
        else
        {
            builder.Texture = JudgeCommentSendTexture.BackgroundJudgeDefineProfile;
            builder.Children.Add(CreateAgeLabelBuilder());
            builder.Children.Add(CreateJobLabelBuilder());
        }

        builder.Children.Add(CreateDefineProfileButton());

        return builder;
    }

    IVFGameObjectBuilder CreateNotDefineProfileLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(20f, 3f, 0f);
        builder.Message = Message.NotDefineProfile;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Width = 300;
        builder.Height = 18;
        builder.FontSize = 18;
        return builder;
    }

    IVFGameObjectBuilder CreateAgeLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(-134f, -2f, 0f);
        // Age and job are read once while the panel is built, so these labels change only when the
        // base panel is rebuilt.
        builder.Message = new VFMessage(SessionManager.UserStatus.Age.ToString());
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Width = 40;
        builder.Height = 26;
        builder.FontSize = 26;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    IVFGameObjectBuilder CreateJobLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(66f, -2f, 0f);
        builder.Message = new VFMessage(SessionManager.UserStatus.Job.ToString());
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Width = 220;
        builder.Height = 22;
        builder.FontSize = 21;
        return builder;
    }

    IVFGameObjectBuilder CreateDefineProfileButton()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.LocalPosition = new VFPosition(217, 9f, 0f);
        // Picks the first image: "define profile" while the profile is incomplete, "change
        // profile" once both age and job are set.
        if (SessionManager.UserStatus.Age == 0 || String.IsNullOrEmpty(SessionManager.UserStatus.Job))
        {
            builder.Texture = JudgeCommentSendTexture.JudgeDefineProfileButton;
        }
        else
        {
            builder.Texture = JudgeCommentSendTexture.JudgeChangeProfileButton;
        }
        // Runs the same test again in the button's Update handler, so the image follows later
        // changes to the user status. The age and job labels above stay fixed until a rebuild.
        builder.Update += delegate
        {
            if (SessionManager.UserStatus.Age == 0 || String.IsNullOrEmpty(SessionManager.UserStatus.Job))
            {
                builder.Texture = JudgeCommentSendTexture.JudgeDefineProfileButton;
            }
            else
            {
                builder.Texture = JudgeCommentSendTexture.JudgeChangeProfileButton;
            }
        };
        // Each click fetches the current profile settings first and opens the profile popup only
        // in the DAO callback, with the fetched result.
        builder.OnClick += delegate
        {
            SettingProfileDao dao = new SettingProfileDao(
            delegate(SettingProfileDto result)
            {
                JudgeSettingProfilePopUpBuildHelper.Create(result);
            });

            dao.Execute();
        };
        return builder;
    }
    #endregion

    #region 表示内容
    IVFGameObjectBuilder CreateCommentSendBodyBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Body;
        builder.LocalPosition = new VFPosition(-1f, -112f, 0f);
        builder.Texture = JudgeCommentSendTexture.JudgeCommentSendBody;
        builder.Children.Add(CreateCommentTermLabelBuilder());
        builder.Children.Add(CreateCommentStoryOpenDateLabelBuilder());

        // A working send button is built only when IsCommentTermEnd is true. Otherwise a plain
        // image is placed instead; it is a VFGameObjectBuilder, not a button, so it has no click
        // handler.
        if (SessionManager.Judge.IsCommentTermEnd)
        {
            builder.Children.Add(CreateCommentSendButtonBuilder());
        }
        else
        {
            builder.Children.Add(CreateCommentSendCloseBuilder());
        }
        return builder;
    }

    IVFGameObjectBuilder CreateCommentTermLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(45f, 150f, 0f);
        // The custom format has no leading zeros and uses a 24-hour clock. For example, 5 March at
        // 09:07 becomes "3月5日 9:07".
        builder.Message = new VFMessage(SessionManager.Judge.SendCommentEndDate.ToString("M月d日 H:mm"));
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Width = 120;
        builder.FontSize = 18;
        builder.Height = 18;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    IVFGameObjectBuilder CreateCommentStoryOpenDateLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(-40f, 54, 0f);
        // Shows the date delivered by the send-tab DAO. No font colour from SiteSettings is
        // applied here; the label is yellow.
        builder.Message = new VFMessage(CommentStoryOpenDate.ToString("M月d日 H:mm"));

        builder.FontSize = 30;
        builder.Width = 190;
        builder.Height = 30;
        builder.FontColor = Color.yellow;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    IVFGameObjectBuilder CreateCommentSendButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.LocalPosition = new VFPosition(20f, -50f, 0f);
        builder.Texture = JudgeCommentSendTexture.JudgeCommentSendButton;
        builder.OnClick += delegate
        {
            // Sending requires a complete profile. If age or job is missing, the click opens the
            // profile popup, through the same DAO fetch as the profile button, instead of the send
            // popup.
            if (SessionManager.UserStatus.Age == 0 || String.IsNullOrEmpty(SessionManager.UserStatus.Job))
            {
                SettingProfileDao dao = new SettingProfileDao(
                delegate(SettingProfileDto result)
                {
                    JudgeSettingProfilePopUpBuildHelper.Create(result);
                });

                dao.Execute();
            }
            else
            {
                JudgeCommentSendPopUpBuildHelper.Create();
            }
        };
        return builder;
    }

    IVFGameObjectBuilder CreateCommentSendCloseBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.LocalPosition = new VFPosition(10f, -60f, 0f);
        builder.Texture = JudgeCommentSendTexture.JudgeCommentSendButtonNotUse;
        return builder;
    }

    IVFGameObjectBuilder CreateCommentConfirmBodyBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Body;
        builder.LocalPosition = new VFPosition(0f, -112f, 0f);
        builder.Children.Add(CreateCommentEndTermLabelBuilder());
        // A null or empty list shows the no-comment icon and label. Only a non-empty list reaches
        // the scroll view, which indexes CommentList without checking.
        if (CommentList == null || CommentList.Count == 0)
        {
            builder.Children.Add(CreateIconBuilder());
        }
        else
        {
            builder.Children.Add(CreateScrollViewParentBuilder());
        }
        // The texture is assigned after the children are added. No shown line depends on this
        // ordering.
        builder.Texture = JudgeCommentSendTexture.JudgeCommentConfirmBody;
        return builder;
    }


    IVFGameObjectBuilder CreateCommentEndTermLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = new VFPosition(44f, 150f, 0f);
        builder.Message = new VFMessage(SessionManager.Judge.SendCommentEndDate.ToString("M月d日 H:mm"));
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Width = 125;
        builder.FontSize = 18;
        builder.Height = 18;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    IVFGameObjectBuilder CreateIconBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0, -38, 0);
        builder.NameAndDepth = Depth.Icon;
        builder.Texture = JudgeCommentSendTexture.JudgeCommentNotSendIcon;
        builder.Children.Add(CreateNoCommentLabelBuilder());
        return builder;
    }

    /// <summary>
    /// Static, because it reads nothing from the instance.
    /// </summary>
    static IVFGameObjectBuilder CreateNoCommentLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.LocalPosition = new VFPosition(53, 15, 0);
        builder.NameAndDepth = Depth.Label;
        builder.Message = Message.NoComment;
        builder.FontSize = 20;
        builder.Height = 40;
        builder.Width = 200;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Effect = UILabel.Effect.Shadow;
        // The shadow is black at 20% alpha. Its offset is not set on the builder; it is set on the
        // created UILabel in AddSetting.
        builder.EffectColor = new Color(0, 0, 0, 0.2f);
        builder.AddSetting += delegate(GameObject gameObject)
        {
            UILabel label = gameObject.GetComponent<UILabel>();
            label.effectDistance = new Vector2(2, 2);
        };
        return builder;
    }

    IVFGameObjectBuilder CreateScrollViewParentBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0, -37, 0);
        builder.NameAndDepth = Depth.ScrollViewParent;
        builder.Children.Add(CreatePopUpScrollBuilder());
        builder.Children.Add(CreateScrollBarPrefabBuilder());
        return builder;
    }

    IVFGameObjectBuilder CreatePopUpScrollBuilder()
    {
        VFScrollViewBuilder builder = new VFScrollViewBuilder(
            delegate(GameObject gameobject)
            {
                // Stores the created scroll view in the static field that the scrollbar's
                // AddSetting later reads. ResetPosition then moves the content back to its
                // starting position.
                ScrollObject = gameobject;
                gameobject.GetComponent<UIScrollView>().ResetPosition();
            });
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Width = 415;
        builder.Height = 327;
        // With DisableDragIfFits on, dragging is disabled when all rows fit inside the 415×327
        // view, for example a single 160-high row.
        builder.DisableDragIfFits = true;
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        // One row per comment, in list order. An empty list never reaches this loop because of the
        // check in CreateCommentConfirmBodyBuilder.
        for (int commentIndex = 0; commentIndex < CommentList.Count; commentIndex++)
        {
            builder.Children.Add(CreateCommentParentBuilder(commentIndex));
        }
        return builder;
    }

    IVFGameObjectBuilder CreateCommentParentBuilder(int commentIndex)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        // Rows stack downward in 160-unit steps, matching the row height: index 0 sits at y 0,
        // index 1 at y −160, and index 2 at y −320.
        builder.LocalPosition = new VFPosition(5, -commentIndex * 160, 0);
        builder.NameAndDepth = Depth.CommentParent;
        builder.Height = 160;
        builder.Width = 400;
        builder.Children.Add(CreateApproachBarBuilder(
            new DlTexture("bar_judge_approach_" + CommentList[commentIndex].Plan.ToString().ToLower() + ".png")));
        builder.Children.Add(CreateCommentBgBuilder(CommentList[commentIndex]));
        return builder;
    }

    IVFGameObjectBuilder CreateApproachBarBuilder(IVFTexture texture)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(-13, 40, 0);
        builder.NameAndDepth = Depth.Icon;
        builder.Texture = texture;
        builder.HasBoxCollider = false;
        return builder;
    }

    IVFGameObjectBuilder CreateCommentBgBuilder(CommentInfoDto comment)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(-5, -30, 0);
        builder.NameAndDepth = Depth.Icon;
        // Only CommentType.Good gets the good sprite. Every other Type value falls through to the
        // bad sprite.
        if (comment.Type == CommentType.Good)
        {
            builder.Sprite = JudgeCommentAtlas.GoodComment;
        }
        else
        {
            builder.Sprite = JudgeCommentAtlas.BadComment;
        }
        builder.HasBoxCollider = false;
        // The body label and the profile label are children of the speech-bubble sprite, so their
        // positions are relative to it.
        builder.Children.Add(CreateCommentBodyLabelBuilder(comment.Body));
        builder.Children.Add(CreateProfileLabelBuilder(comment.Age, comment.Job));
        return builder;
    }

    static IVFGameObjectBuilder CreateCommentBodyLabelBuilder(IVFMessage body)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.LocalPosition = new VFPosition(67, 7, 0);
        builder.NameAndDepth = Depth.Label;
        builder.Message = body;
        builder.FontSize = 15;
        builder.Height = 30;
        builder.Width = 180;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Effect = UILabel.Effect.Shadow;
        // The shadow is light grey, and AddSetting sets its offset to 1.8 across and 1 down on the
        // created UILabel.
        builder.EffectColor = StringUtil.HexToColor("#AEAEAE");
        builder.AddSetting += delegate(UnityEngine.GameObject gameObject)
        {
            UILabel label = gameObject.GetComponent<UILabel>();
            label.effectDistance = new Vector2(1.8f, 1);
        };
        return builder;
    }

    IVFGameObjectBuilder CreateProfileLabelBuilder(int age, string job)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.LocalPosition = new VFPosition(72, -26, 0);
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(age + "歳　" + job);
        builder.FontSize = 12;
        builder.Height = 12;
        builder.Width = 200;
        builder.FontColor = Color.white;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }
    #endregion

    #region タブ
    IVFGameObjectBuilder CreateTabAreaBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.TabBackground;
        builder.LocalPosition = new VFPosition(20f, 140, 0f);
        builder.Children.Add(CreateCommentSendTabBuilder());
        builder.Children.Add(CreateCommentConfirmTabBuilder());
        return builder;
    }

    /// <summary>
    /// The selected tab gets no click handler, so pressing it does nothing. The unselected send tab
    /// only raises the destroy flag, because the send body needs no new data.
    /// </summary>
    IVFGameObjectBuilder CreateCommentSendTabBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.SE = ResourceSE.SE_01;
        if (SessionManager.Judge.IsCommentSendingDisplay)
        {
            builder.LocalPosition = new VFPosition(-97f, -2f, 0f);
            builder.Texture = JudgeCommentSendTexture.JudgeCommentSendTabSelected;
            builder.NameAndDepth = Depth.TabOn;
        }
        else
        {
            builder.LocalPosition = new VFPosition(-139f, -9f, 0f);
            builder.Texture = JudgeCommentSendTexture.JudgeCommentSendTabNotSelect;
            builder.NameAndDepth = Depth.TabOff;
            builder.OnClick += delegate
            {
                IsSceneBasePanelDestroy = true;
            };
        }
        return builder;
    }

    IVFGameObjectBuilder CreateCommentConfirmTabBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.SE = ResourceSE.SE_01;
        if (!SessionManager.Judge.IsCommentSendingDisplay)
        {
            builder.LocalPosition = new VFPosition(66, -2, 0);
            builder.Texture = JudgeCommentSendTexture.JudgeCommentConfirmTabSelected;
            builder.NameAndDepth = Depth.TabOn;
        }
        else
        {
            builder.LocalPosition = new VFPosition(110, -9, 0);
            builder.Texture = JudgeCommentSendTexture.JudgeCommentConfirmTabNotSelect;
            builder.NameAndDepth = Depth.TabOff;

            // The confirm tab first fetches a fresh comment list. It raises the destroy flag only
            // inside the callback, so the rebuild happens after the new list has been stored.
            builder.OnClick += delegate
            {
                JudgeCommentListTabDao dao = new JudgeCommentListTabDao(
                delegate(IList<CommentInfoDto> result)
                {
                    CommentList = result;
                    IsSceneBasePanelDestroy = true;
                });

                dao.Execute();
            };
        }
        return builder;
    }


    IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder();
        LoadVerticalScrollbarPrefab prefab = new LoadVerticalScrollbarPrefab();
        builder.Prefab = prefab;
        builder.LocalPosition = new VFPosition(215, 0);
        builder.NameAndDepth = Depth.ScrollbarPrefab;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            ScrollbarPrefabObject = gameObject;
            // ScrollObject must already hold the scroll view from CreatePopUpScrollBuilder's
            // callback. The scroll view is added to the parent before this prefab, in
            // CreateScrollViewParentBuilder.
            UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();
            UISprite prefabSprite = ScrollbarPrefabObject.GetComponent<UISprite>();
            // The bar is 329 high, close to the 327 view height. A value of 0 places the thumb at
            // the start of its track.
            prefabSprite.height = 329;
            UIScrollBar prefabScroll = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
            prefabScroll.value = 0;
            UIWidget prefabWidget = ScrollbarPrefabObject.GetComponent<UIWidget>();
            // The bar gets depth 72 and its child named "Foreground" gets 73, so the thumb draws
            // above the track.
            prefabWidget.depth = 72;
            prefabWidget = ScrollbarPrefabObject.transform
            .FindChild("Foreground").gameObject.GetComponent<UIWidget>();
            prefabWidget.depth = 73;

            // Links the bar to the scroll view, so dragging either one moves the other.
            scrollView.verticalScrollBar = prefabScroll;
        };
        return builder;
    }
    #endregion
}

/// <summary>
/// 裁き告白送信時に必要な値を格納するクラスです。
/// </summary>
public class JudgeCommentSendSession
{
    public JobListDto Job { get; set; }

    public string JobDetail { get; set; }

    /// <summary>
    /// The birth date is kept as a string, unlike JudgeCommentStoryOpenDate; no format is enforced
    /// here.
    /// </summary>
    public string BirthDate { get; set; }

    public CommentInfoDto Comment { get; set; }

    public DateTime JudgeCommentStoryOpenDate { get; set; }
}
