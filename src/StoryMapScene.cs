/*
 * Builds a story map screen from a common header, a footer of type NotStory and a base panel,
 * which holds a tab row and the content for the tab in SessionManager.StoryMap.Tab. The Dao getter
 * picks a season, sets Tab and returns a DAO whose callback stores the fetched data in
 * SessionManager.StoryMap. Clicking an inactive tab runs another DAO; its callback stores the
 * data, sets Tab and raises IsSceneBasePanelDestroy, which the panel's IsDestroy check returns.
 * AfterDestroy then clears the flag and builds a fresh base panel, so a tab switch rebuilds only
 * that panel. Inactive tab builders read StoryMap.CommonDto, so it must be set before the tab row
 * is built.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class StoryMapScene : AbstractVFScene
{
    /// <summary>
    /// The game object of the current base panel. AddSetting sets it and AfterDestroy clears it to
    /// null before a new panel is built.
    /// </summary>
    public static UnityEngine.GameObject SceneBasePanelGameObject; 
    /// <summary>
    /// Tab-click DAO callbacks set this to true, and the base panel's IsDestroy check returns it.
    /// AfterDestroy resets it to false before rebuilding, so the new panel is not torn down at
    /// once.
    /// </summary>
    public static bool IsSceneBasePanelDestroy; 
    /// <summary>
    /// Passed to NameAndDepth to name and order the tab background, the tab buttons and the
    /// new-info icons inside the tab row.
    /// </summary>
    private enum Depth
    {
        Background,
        TabBackground,
        TabPopularOff,
        TabEventOff,
        TabDoubtOff,
        TabLoveOff,
        TabPopularOn,
        TabEventOn,
        TabLoveOn,
        TabDoubtOn,
        NewIcon,
        NewIconDoubt,
        NewIconLove,
        NewIconEvent,
        NewIconPopular,
    }
    private enum EpisodeTypeStatus
    {
        Current,
        Enable,
        Disenable,
    }
    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }
    /// <summary>
    /// A new list is built on each read, and the base panel inside it uses the value of
    /// StoryMap.Tab at that moment.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> list = new List<IVFPanelBuilder>();
            list.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            list.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
            list.Add(CreateSceneBasePanelBuilder());
            return list;
        }
    }

    /// <summary>
    /// The getter changes session state. The season is StoryMap.SeasonId when set, otherwise
    /// Story.SeasonId, and that season picks Tab and the DAO. For example, with StoryMap.SeasonId =
    /// Event and Story.SeasonId = DoubtPart, Tab becomes Event and StoryMap.SeasonId is cleared, so
    /// the next read falls back to DoubtPart.
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            SessionManager.Event.IsEventSceneDisplay = false;
            SeasonId seasonId;
            if (SessionManager.StoryMap.SeasonId == null)
            {
                seasonId = SessionManager.Story.SeasonId;
            }
            else
            {
                seasonId = SessionManager.StoryMap.SeasonId.Value;
            }
            // Clearing here makes a requested season apply to one read only. The LovePart case
            // puts it back, so a LovePart request stays in effect.
            SessionManager.StoryMap.SeasonId = null;
            switch (seasonId)
            {
                case SeasonId.LovePart:
                    SessionManager.StoryMap.SeasonId = seasonId;
                    SessionManager.StoryMap.Tab = StoryMapTab.LovePart;
                    return new StoryMapLoveDao((result) =>
                        {
                            SessionManager.StoryMap.CommonDto = result.CommonDto;
                            SessionManager.StoryMap.LoveEpisodeTypeDtoList = result.TabDataContainer;
                            // An EpisodeTypeId above 0 selects that episode type's episode list.
                            // The loop has no break, so with duplicate ids the last match wins.
                            // With no match, LoveEpisodeDtoData keeps its previous value.
                            if (SessionManager.StoryMap.EpisodeTypeId > 0)
                            {
                                // i holds the list count and c is the index.
                                for (int i = SessionManager.StoryMap.LoveEpisodeTypeDtoList.Count, c = 0; c < i; c++)
                                {
                                    if (SessionManager.StoryMap.LoveEpisodeTypeDtoList[c].EpisodeTypeId == SessionManager.StoryMap.EpisodeTypeId)
                                    {
                                        SessionManager.StoryMap.LoveEpisodeDtoData = SessionManager.StoryMap.LoveEpisodeTypeDtoList[c].EpisodeDtoList;
                                    }
                                }
                            }
                        });
                case SeasonId.Event:
                    SessionManager.StoryMap.Tab = StoryMapTab.Event;
                    return new StoryMapEventDao((result) =>
                        {
                            SessionManager.StoryMap.CommonDto = result.CommonDto;
                            SessionManager.StoryMap.EventTab = result.TabDataContainer;
                        });
                case SeasonId.DoubtPart:
                    SessionManager.StoryMap.Tab = StoryMapTab.DoubtPart;
                    return new StoryMapDoubtDao((result) =>
                        {
                            SessionManager.StoryMap.CommonDto = result.CommonDto;
                            SessionManager.StoryMap.DoubtDtoList = result.TabDataContainer;
                        });
                // Any season other than LovePart, Event or DoubtPart falls back to the DoubtPart
                // tab and data.
                default:
                    SessionManager.StoryMap.Tab = StoryMapTab.DoubtPart;
                    return new StoryMapDoubtDao((result) =>
                        {
                            SessionManager.StoryMap.CommonDto = result.CommonDto;
                            SessionManager.StoryMap.DoubtDtoList = result.TabDataContainer;
                        });
            }
        }
    }

    public override void Init()
    {
        // The love meter start angle is reset each time the scene initialises.
        SessionManager.Story.LoveMeterStartAngle = 0;
        // IsFromBetweenStory ends up false whichever branch runs.
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }


    /// <summary>
    /// Each call makes a new panel builder. The tab row comes first, then the content for
    /// StoryMap.Tab. The IsDestroy and AfterDestroy handlers form a rebuild cycle: a tab callback
    /// sets the flag, the panel is destroyed, and AfterDestroy calls Create on a new builder that
    /// reads the updated Tab.
    /// </summary>
    private IVFPanelBuilder CreateSceneBasePanelBuilder()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder(null);
        panelBuilder.NameAndDepth = PanelDepth.Background;

        // Keeps a static reference to the created panel object so it can be reached outside the
        // builder.
        panelBuilder.AddSetting += (gameObject) =>
            {
                SceneBasePanelGameObject = gameObject;
            };  
        panelBuilder.Children.Add(CreateTabAreaBuilder());
        switch (SessionManager.StoryMap.Tab)
        {
            case StoryMapTab.DoubtPart:
                panelBuilder.Children.Add(StoryMapDoubtPartBuildHelper.Create());
                break;
            case StoryMapTab.LovePart:
                panelBuilder.Children.Add(StoryMapLovePartBuildHelper.Create());
                break;
            case StoryMapTab.Event:
                panelBuilder.Children.Add(StoryMapEventPartBuildHelper.Create());
                break;
            case StoryMapTab.Popular:
                // When SubmissionFlag is true the Popular content is skipped, and the panel then
                // holds only the tab row.
                if (!SessionManager.UserStatus.SubmissionFlag)
                {
                    panelBuilder.Children.Add(StoryMapPopularBuildHelper.Create());
                }
                break;
        }
        panelBuilder.IsDestroy += () =>
        {
            return IsSceneBasePanelDestroy;
        };
        // The flag and object reference are cleared before Create. If they were not, the new
        // panel's IsDestroy would still return true.
        panelBuilder.AfterDestroy += () =>
            {
                IsSceneBasePanelDestroy = false;
                SceneBasePanelGameObject = null;
                CreateSceneBasePanelBuilder().Create();
            };
        return panelBuilder;
    }

    /// <summary>
    /// The row sits 326 units up. The active tab is placed at y -5 and the others at y -12, so it
    /// stands 7 units higher. With SubmissionFlag false and PopularTabOpenFlag true, four tabs are
    /// laid out (Doubt active: -155, -28, 77, 182). Otherwise three are laid out (Doubt active:
    /// -116, 55, 172).
    /// </summary>
    private IVFGameObjectBuilder CreateTabAreaBuilder()
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder(null);
        gameObjectBuilder.NameAndDepth = Depth.TabBackground;
        gameObjectBuilder.Sprite = StoryMapAtlas.TabBackground;
        gameObjectBuilder.LocalPosition = new VFPosition(0, 326f, 0);

        switch (SessionManager.StoryMap.Tab)
        {
            case StoryMapTab.DoubtPart:
                if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.PopularTabOpenFlag)
                {
                    gameObjectBuilder.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(-155, -5, 0)));
                    gameObjectBuilder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(-28, -12, 0)));
                    gameObjectBuilder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(77, -12, 0)));
                    gameObjectBuilder.Children.Add(CreateRecommendTabBuilder(false, new VFPosition(182, -12, 0)));
                }
                else
                {
                    gameObjectBuilder.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(-116, -5, 0)));
                    gameObjectBuilder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(55, -12, 0)));
                    gameObjectBuilder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(172, -12, 0)));
                }
                break;
            case StoryMapTab.LovePart:
                if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.PopularTabOpenFlag)
                {
                    gameObjectBuilder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-182, -12, 0)));
                    gameObjectBuilder.Children.Add(CreateLovePartTabBuilder(true, new VFPosition(-50, -5, 0)));
                    gameObjectBuilder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(77, -12, 0)));
                    gameObjectBuilder.Children.Add(CreateRecommendTabBuilder(false, new VFPosition(182, -12, 0)));
                }
                else
                {
                    gameObjectBuilder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-169, -12, 0)));
                    gameObjectBuilder.Children.Add(CreateLovePartTabBuilder(true, new VFPosition(3, -5, 0)));
                    gameObjectBuilder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(172, -12, 0)));
                }
                break;
            case StoryMapTab.Event:
                if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.PopularTabOpenFlag)
                {
                    gameObjectBuilder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-182, -12, 0)));
                    gameObjectBuilder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(-75.5f, -12, 0)));
                    gameObjectBuilder.Children.Add(CreateEventPartTabBuilder(true, new VFPosition(55, -5, 0)));
                    gameObjectBuilder.Children.Add(CreateRecommendTabBuilder(false, new VFPosition(182, -12, 0)));
                }
                else
                {
                    gameObjectBuilder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-169, -12, 0)));
                    gameObjectBuilder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(-49, -12, 0)));
                    gameObjectBuilder.Children.Add(CreateEventPartTabBuilder(true, new VFPosition(119, -5, 0)));
                }
                break;
            // With Popular active, all four tabs are shown whatever the flags, and the Popular tab
            // is raised.
            case StoryMapTab.Popular:
                gameObjectBuilder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-182, -12, 0)));
                gameObjectBuilder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(-75.5f, -12, 0)));
                gameObjectBuilder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(30, -12, 0)));
                gameObjectBuilder.Children.Add(CreateRecommendTabBuilder(true, new VFPosition(159, -5, 0)));
                break;
        }
        return gameObjectBuilder;
    }

    /// <summary>
    /// The four tab builders share one pattern. The active tab gets an On sprite, no click handler
    /// and no new-info icon. An inactive tab gets a click that fetches data, updates the session,
    /// resets EpisodeTypeId to 0 and sets the destroy flag. Tab sprites come from the Tab3 set
    /// whenever the four-tab condition fails.
    /// </summary>
    private IVFGameObjectBuilder CreateDougtPartTabBuilder(bool isTabON, VFPosition position)
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder(null);
        buttonBuilder.LocalPosition = position;
        buttonBuilder.SE = ResourceSE.SE_01;
        if (isTabON)
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.PopularTabOpenFlag)
            {
                buttonBuilder.Sprite = StoryMapAtlas.TabDoubtOn;
            }
            else
            {
                buttonBuilder.Sprite = StoryMapAtlas.Tab3DoubtOn;
            }
            buttonBuilder.NameAndDepth = Depth.TabDoubtOn;
        }
        else
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.PopularTabOpenFlag)
            {
                buttonBuilder.Sprite = StoryMapAtlas.TabDoubtOff;
            }
            else
            {
                buttonBuilder.Sprite = StoryMapAtlas.Tab3DoubtOff;
            }
            buttonBuilder.NameAndDepth = Depth.TabDoubtOff;
            // Tab changes only inside the DAO callback. If the callback never runs, the current
            // panel stays as it is.
            buttonBuilder.OnClick += () =>
            {
                StoryMapDoubtDao doubtDao = new StoryMapDoubtDao((result) =>
                    {
                        SessionManager.StoryMap.CommonDto = result.CommonDto;
                        SessionManager.StoryMap.DoubtDtoList = result.TabDataContainer;
                        SessionManager.StoryMap.Tab = StoryMapTab.DoubtPart;
                        // Resetting to 0 stops a previously chosen love episode type from being
                        // selected by the Dao getter's love callback.
                        SessionManager.StoryMap.EpisodeTypeId = 0;
                        IsSceneBasePanelDestroy = true;
                    });
                doubtDao.Execute();
            };
            // New-info flags are read from CommonDto when the row is built, and the icon is
            // attached only to inactive tabs.
            if (SessionManager.StoryMap.CommonDto.HasDoubtPartNewInfo)
            {
                buttonBuilder.Children.Add(CreateNewIconBuilder());
            }
        }
        return buttonBuilder;
    }

    /// <summary>
    /// Same pattern as the Doubt tab. This callback stores the episode type list but, unlike the
    /// Dao getter's love callback, does not set LoveEpisodeDtoData.
    /// </summary>
    private IVFGameObjectBuilder CreateLovePartTabBuilder(bool isTabON, VFPosition position)
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder(null);
        buttonBuilder.LocalPosition = position;
        buttonBuilder.SE = ResourceSE.SE_01;
        if (isTabON)
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.PopularTabOpenFlag)
            {
                buttonBuilder.Sprite = StoryMapAtlas.TabLoveOn;
            }
            else
            {
                buttonBuilder.Sprite = StoryMapAtlas.Tab3LoveOn;
            }
            buttonBuilder.NameAndDepth = Depth.TabLoveOn;
        }
        else
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.PopularTabOpenFlag)
            {
                buttonBuilder.Sprite = StoryMapAtlas.TabLoveOff;
            }
            else
            {
                buttonBuilder.Sprite = StoryMapAtlas.Tab3LoveOff;
            }
            buttonBuilder.NameAndDepth = Depth.TabLoveOff;
            buttonBuilder.OnClick += () =>
            {
                StoryMapLoveDao loveDao = new StoryMapLoveDao((result) =>
                    {
                        SessionManager.StoryMap.CommonDto = result.CommonDto;
                        SessionManager.StoryMap.LoveEpisodeTypeDtoList = result.TabDataContainer;
                        SessionManager.StoryMap.Tab = StoryMapTab.LovePart;
                        SessionManager.StoryMap.EpisodeTypeId = 0;
                        IsSceneBasePanelDestroy = true;
                    });
                loveDao.Execute();
            };
            if (SessionManager.StoryMap.CommonDto.HasLovePartNewInfo)
            {
                buttonBuilder.Children.Add(CreateNewIconBuilder());
            }
        }
        return buttonBuilder;
    }

    /// <summary>
    /// Same pattern as the Doubt tab, storing the result in EventTab.
    /// </summary>
    private IVFGameObjectBuilder CreateEventPartTabBuilder(bool isTabON, VFPosition position)
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder(null);
        buttonBuilder.LocalPosition = position;
        buttonBuilder.SE = ResourceSE.SE_01;
        if (isTabON)
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.PopularTabOpenFlag)
            {
                buttonBuilder.Sprite = StoryMapAtlas.TabEventOn;
            }
            else
            {
                buttonBuilder.Sprite = StoryMapAtlas.Tab3EventOn;
            }
            buttonBuilder.NameAndDepth = Depth.TabEventOn;
        }
        else
        {
            if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.PopularTabOpenFlag)
            {
                buttonBuilder.Sprite = StoryMapAtlas.TabEventOff;
            }
            else
            {
                buttonBuilder.Sprite = StoryMapAtlas.Tab3EventOff;
            }
            buttonBuilder.NameAndDepth = Depth.TabEventOff;
            buttonBuilder.OnClick += () =>
            {
                StoryMapEventDao eventDao = new StoryMapEventDao((result) =>
                    {
                        SessionManager.StoryMap.CommonDto = result.CommonDto;
                        SessionManager.StoryMap.EventTab = result.TabDataContainer;
                        SessionManager.StoryMap.Tab = StoryMapTab.Event;
                        SessionManager.StoryMap.EpisodeTypeId = 0;
                        IsSceneBasePanelDestroy = true;
                    });
                eventDao.Execute();
            };
            if (SessionManager.StoryMap.CommonDto.HasEventNewInfo)
            {
                buttonBuilder.Children.Add(CreateNewIconBuilder());
            }
        }
        return buttonBuilder;
    }

    /// <summary>
    /// Has no Tab3 sprite variant, because it is added only in four-tab layouts.
    /// </summary>
    private IVFGameObjectBuilder CreateRecommendTabBuilder(bool isTabON, VFPosition position)
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder(null);
        buttonBuilder.LocalPosition = position;
        buttonBuilder.SE = ResourceSE.SE_01;
        if (isTabON)
        {
            buttonBuilder.Sprite = StoryMapAtlas.TabPopularOn;
            buttonBuilder.NameAndDepth = Depth.TabPopularOn;
        }
        else
        {
            buttonBuilder.Sprite = StoryMapAtlas.TabPopularOff;
            buttonBuilder.NameAndDepth = Depth.TabPopularOff;
            buttonBuilder.OnClick += () =>
            {
                // CampaignType is set before the DAO runs, so it changes even when the tab does
                // not switch.
                SessionManager.Shop.CampaignType = 3;
                IncentiveCampaignDao incentiveCampaignDao = new IncentiveCampaignDao((dataList) =>
                    {
                        // A null or empty list leaves Tab and the panel unchanged. Only a
                        // non-empty list switches to the Popular tab.
                        if (dataList != null && dataList.Count != 0)
                        {
                            SessionManager.StoryMap.PopularDtoList = dataList;
                            SessionManager.StoryMap.Tab = StoryMapTab.Popular;
                            SessionManager.StoryMap.EpisodeTypeId = 0;
                            IsSceneBasePanelDestroy = true;
                        }
                    });
                incentiveCampaignDao.Execute();
            };
            if (SessionManager.StoryMap.CommonDto.HasRecommendNewInfo)
            {
                buttonBuilder.Children.Add(CreateNewIconBuilder());
            }
        }
        return buttonBuilder;
    }

    /// <summary>
    /// The icon sits at offset (29, 23) from the button it is attached to and adds no collider of
    /// its own over that button.
    /// </summary>
    private IVFGameObjectBuilder CreateNewIconBuilder()
    {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder(null);
        gameObjectBuilder.LocalPosition = new VFPosition(29, 23, 0);
        gameObjectBuilder.NameAndDepth = Depth.NewIcon;
        gameObjectBuilder.Sprite = StoryMapAtlas.NewIcon;
        gameObjectBuilder.HasBoxCollider = false;
        return gameObjectBuilder;
    }
}
