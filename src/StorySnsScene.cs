/*
 * Builds a social-feed story scene. Reading Dao first runs BeforeDao to prepare session history
 * and reset build helpers. It then picks a data-access object from the current scene dto's type,
 * and that object's callback stores the loaded build dto. PanelList assembles the header, the
 * footers and the feed header, plus a splash on first entry. It adds the scroll panel only once
 * BuildDto has been set. The splash coroutine, after 1.5 seconds, flags the splash for destruction
 * and re-enables the close button through DisplayFlag; destroying the splash sets IsInit so later
 * builds skip it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StorySnsScene : LANNEZO.Core.AbstractVFScene
{
    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM02; }
    }

    protected override IVFDao Dao
    {
        get
        {
            // BeforeDao runs on every read of this property, so each read re-initializes prefs,
            // resets the four build helpers and may add or reset history before CurrentSceneDto is
            // read below.
            BeforeDao();

            // The callback only stores the result; PanelList adds the scroll panel only when
            // BuildDto is non-null.
            Action<StorySnsBuildDto> OnGetDtoCallBack =
                (buildDto) =>
                {
                    BuildDto = buildDto;
                };
            // A missing TimelineId falls back to the base timeline dao; without this return, the
            // Value read on the next line would throw on null.
            if(SessionManager.StorySns.CurrentSceneDto.TimelineId==null)return new StorySnsBaseTimelineDao(ResourceSqlite.StorySns, OnGetDtoCallBack);
            var timelineId = SessionManager.StorySns.CurrentSceneDto.TimelineId.Value;
            switch (SessionManager.StorySns.CurrentSceneDto.Type)
            {
                case StorySnsType.Timeline:
                    return new StorySnsTimelineDao(ResourceSqlite.StorySns, OnGetDtoCallBack, timelineId);
                case StorySnsType.Comment:
                    // Value throws if PostId is null; for a Comment dto with no PostId, BeforeDao
                    // calls InitSceneHistory before this point.
                    var postId = SessionManager.StorySns.CurrentSceneDto.PostId.Value;
                    return new StorySnsCommentDao(ResourceSqlite.StorySns, OnGetDtoCallBack, postId);
                case StorySnsType.TimelineLink:
                    return new StorySnsTimelineLinkDao(ResourceSqlite.StorySns, OnGetDtoCallBack, timelineId);
                case StorySnsType.Profile:
                    return new StorySnsProfileDao(ResourceSqlite.StorySns, OnGetDtoCallBack, timelineId);
                default:
                    return new StorySnsBaseTimelineDao(ResourceSqlite.StorySns, OnGetDtoCallBack);
            }
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var panelList = new List<IVFPanelBuilder>()
                {
                    HeaderBuildHelper.CreateStoryHeaderPanel(),
                };
            // In search mode, neither footer panel is added to the list.
            if(SessionManager.StorySns.IsSearch)
            {
                EvidenceBarBuildHelper.CreateStorySnsBar();
            }else
            {
                panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsDisableState));
                panelList.Add(CreateCloseFooterPanelBuilder());
            }

            // IsInit stays false until the splash object is destroyed, so the splash panel is
            // added on each build before that.
            if (!SessionManager.StorySns.IsInit)
            {
                panelList.Add(CreateSplashPanelBuilder());
            }
            panelList.Add(StorySnsHeaderBuildHelper.CreatePanelBuilder());
            if(BuildDto != null)
            {
                panelList.Add(StorySnsScrollBuildHelper.CreatePanelBuilder(BuildDto));
            }
            return panelList;

        }
    }

    public const float CloseFooterHeight = 87;

    private StorySnsBuildDto BuildDto;
    /// <summary>
    /// Returned by the splash's IsDestroy check; the DestroySplash coroutine sets it after its
    /// delay.
    /// </summary>
    private bool IsSplashDestroy = false;
    /// <summary>
    /// Gates both enabling and visibility of the close button; it is false while the splash is
    /// shown.
    /// </summary>
    private bool DisplayFlag = true;

    public override void Init()
    {
        SessionManager.Story.LoveMeterStartAngle = 0;
    }

    private void BeforeDao()
    {
        if (SessionManager.StorySns.CurrentSceneDto == null)
        {
            // Only on first entry, when no scene dto exists yet, do these two tutorial steps clear
            // both prefs and create the tutorial helper.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00 ||
                SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD11)
            {
                Debug.Log("チュートリアルの為、プリファレンスをリセット");
                StorySnsPrefs.ResetPrefs();
                EvidenceBarPrefs.ResetPrefs();
                StorySnsTutorialHelper.Create();
            }
        }

        StorySnsPrefs.Init();

        StorySnsProfileBuildHelper.Reset();
        StorySnsTimelineLinkBuildHelper.Reset();
        StorySnsPostBuildHelper.Reset();
        StorySnsCommentBuildHelper.Reset();

        // With no history, a home timeline dto flagged as the base scene is pushed so that Dao has
        // a current dto to switch on.
        if (SessionManager.StorySns.CurrentSceneDto == null)
        {
            var dto = new StorySnsSceneDto();
            dto.BaseFlag = true;
            dto.HeaderTitle = Message.StorySnsHeaderHome;
            dto.Type = StorySnsType.Timeline;
            SessionManager.StorySns.AddSceneHistory(dto);
        }
        else if (SessionManager.StorySns.CurrentSceneDto.TimelineId == null ||
  (SessionManager.StorySns.CurrentSceneDto.PostId == null && SessionManager.StorySns.CurrentSceneDto.Type == StorySnsType.Comment))
        {
            // History is reset when the current dto has no TimelineId, or is a Comment with no
            // PostId.
            SessionManager.StorySns.InitSceneHistory();
        }
    }

    private IVFPanelBuilder CreateSplashPanelBuilder()
    {
        // Hides and disables the close button until DestroySplash sets the flag back to true.
        DisplayFlag = false;
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Splash,
            Children =
            {
                CreateSplashBuilder(),
            },
        };
    }

    private IVFGameObjectBuilder CreateSplashBuilder()
    {
        // The timer starts when the builder is created, so each splash build starts its own
        // coroutine.
        VFSceneManager.SceneController.StartCoroutine(DestroySplash());
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Splash,
            Texture = StorySnsTexture.Splash,
            Position = new VFPosition(0, 0, 0),
            IsDestroy = () => IsSplashDestroy,
            AfterDestroy = () => SessionManager.StorySns.IsInit = true,
        };
    }

    private IEnumerator DestroySplash()
    {
        yield return new WaitForSeconds(1.5f);
        DisplayFlag = true;
        IsSplashDestroy = true;
        // Only step TD00 advances the tutorial to its first popup once the splash closes; TD11
        // does not.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00)
        {
            StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00Popup1_1);
        }
    }

    private IVFPanelBuilder CreateCloseFooterPanelBuilder()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Footer,
            Children =
            {
                CreateCloseFooterBackgroundBuilder(),
            },
        };
    }

    private IVFGameObjectBuilder CreateCloseFooterBackgroundBuilder()
    {
        // This is the background of the close footer, placed 296.5 units below its parent, with
        // the close button panel as its child.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.CloseFooterBackground,
            Sprite = StoryChatAtlas.Footer,
            LocalPosition = new VFPosition(0, -296.5f, 0),
            Children =
            {
                CreateCloseButtonPanel()
            },
        };
    }

    private enum Depth
    {
        CloseFooterBackground,
        CloseFooterButton,
        Splash,
        SceneMoveButton,
    }
    private IVFPanelBuilder CreateCloseButtonPanel()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.CloseButton,
            Children =
            {
                CreateCloseButtonBuilder(),
            },
        };
    }

    private IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseFooterButton,
            Sprite = StorySnsAtlas.ButtonClose,
            LocalPosition = new VFPosition(-180, 0, 0),
            Disabled = Color.white,
            OnClick = () =>
            {
                // The scene prefs are cleared before returning, so that the next entry's
                // StorySnsPrefs.Init call starts from reset values.
                StorySnsPrefs.ResetPrefs();
                StoryManager.BackToStory();
            },
            IsEnabled = () => DisplayFlag,
            IsVisible = () => DisplayFlag,
        };
    }

}

public static class StorySnsTexture
{
    /// <summary>
    /// The splash image file, loaded from the StorySns texture directory.
    /// </summary>
    public static readonly IVFTexture Splash =
        new VFTexture("bg_storysns_splash.png", ResourceDirectory.StorySnsTexture);
}
