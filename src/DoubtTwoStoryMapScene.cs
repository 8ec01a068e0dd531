/*
 * Builds the DoubtTwo story map with a header, a footer and a base panel whose content depends on
 * the selected tab, Doubt part or Event. The Dao getter picks the tab from a one-shot season
 * override or the current story season, and its callback fills the session data that the tab
 * builders read. An inactive tab's click fetches that tab's data, then sets the static
 * IsSceneBasePanelDestroy flag. The base panel polls that flag through IsDestroy, and AfterDestroy
 * clears it and builds a fresh base panel for the newly chosen tab. The live base panel's game
 * object is exposed through a public static field.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoStoryMapScene : AbstractVFScene
{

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
        NewIconPopular
    }

    private enum EpisodeTypeStatus
    {
        Current,
        Enable,
        Disenable
    }

    /// <summary>
    /// Set when the base panel is created and cleared before it is rebuilt.
    /// </summary>
    public static GameObject SceneBasePanelGameObject;
    /// <summary>
    /// True triggers the destroy-and-rebuild of the base panel; AfterDestroy sets it back to false.
    /// </summary>
    public static bool IsSceneBasePanelDestroy;

    public override IVFResourceBGM BGM
    {    
        get
        {
            return ResourceBGM.D2BGM14;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> panels = new List<IVFPanelBuilder>();

            panels.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            panels.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));

            panels.Add(CreateSceneBasePanelBuilder());

            return panels;
        }
    }

    protected override IVFDao Dao
    {
        get
        {
            // Reading this property changes session state: it clears the event display flag,
            // consumes the season override and sets Tab.
            SessionManager.Event.IsEventSceneDisplay = false;
            // A season override wins once and is cleared on the next line, so the next read falls
            // back to the story season.
            SeasonId seasonId = SessionManager.DoubtTwoStoryMap.SeasonId ?? SessionManager.Story.SeasonId;
            SessionManager.DoubtTwoStoryMap.SeasonId = null;
            switch (seasonId)
            {
                case SeasonId.Event:
                    SessionManager.DoubtTwoStoryMap.Tab = StoryMapTab.Event;
                    return new StoryMapEventDao(result =>
                    {
                        SessionManager.StoryMap.CommonDto = result.CommonDto;
                        SessionManager.StoryMap.EventTab = result.TabDataContainer;
                        SessionManager.DoubtTwoStoryMap.CommonDto = result.CommonDto;
                    });
                case SeasonId.DoubtTwo:
                // Any season other than Event opens the Doubt part tab.
                default:
                    SessionManager.DoubtTwoStoryMap.Tab = StoryMapTab.DoubtPart;
                    return new DoubtTwoStoryMapDoubtDao(result =>
                    {
                        SessionManager.DoubtTwoStoryMap.CommonDto = result.CommonDto;
                        SessionManager.DoubtTwoStoryMap.DoubtDtoList = result.TabDataContainer;
                    });
            }
        }
    }

    public override void Init()
    {
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }

    private IVFPanelBuilder CreateSceneBasePanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        builder.AddSetting += gameObject => SceneBasePanelGameObject = gameObject;
        builder.Children.Add(CreateTabAreaBuilder());
        // A Tab other than these two adds only the tab area, with no content.
        switch (SessionManager.DoubtTwoStoryMap.Tab)
        {
            case StoryMapTab.DoubtPart:
                builder.Children.Add(DoubtTwoStoryMapDoubtPartBuildHelper.Create());
                break;
            case StoryMapTab.Event:
                builder.Children.Add(StoryMapEventPartBuildHelper.Create());
                break;
        }
        builder.IsDestroy += () => IsSceneBasePanelDestroy;
        // The flag is reset before rebuilding so the new panel is not destroyed at once; the
        // rebuild uses whatever Tab the click callback stored.
        builder.AfterDestroy += () =>
        {
            IsSceneBasePanelDestroy = false;
            SceneBasePanelGameObject = null;
            CreateSceneBasePanelBuilder().Create();
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateTabAreaBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.TabBackground;
        builder.Sprite = StoryMapAtlas.TabBackground;
        builder.LocalPosition = new VFPosition(0, 326, 0);
        // The active tab sits at y -5 and the inactive one at -12, and x shifts with which tab is
        // active, e.g. Doubt active puts Doubt at -90 and Event at 144.
        switch (SessionManager.DoubtTwoStoryMap.Tab)
        {
            case StoryMapTab.DoubtPart:
                builder.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(-90, -5, 0)));
                builder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(144, -12, 0)));
                break;
            case StoryMapTab.Event:
                builder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-140, -12, 0)));
                builder.Children.Add(CreateEventPartTabBuilder(true, new VFPosition(94, -5, 0)));
                break;
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateDougtPartTabBuilder(bool isTabON, VFPosition position)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.LocalPosition = position;
        builder.SE = ResourceSE.SE_01;
        // The active tab gets no click handler, so tapping the current tab does nothing.
        if (isTabON)
        {
            builder.Texture = DoubtTwoStoryMapDoubtPartTexture.TabDoubtOn;
            builder.NameAndDepth = Depth.TabDoubtOn;
        }
        else
        {
            builder.Texture = DoubtTwoStoryMapDoubtPartTexture.TabDoubtOff;
            builder.NameAndDepth = Depth.TabDoubtOff;
            builder.OnClick += () =>
            {
                // The switch happens only once data arrives: the callback stores it, sets Tab,
                // resets EpisodeTypeId to 0 and raises the rebuild flag.
                DoubtTwoStoryMapDoubtDao action = new DoubtTwoStoryMapDoubtDao(result =>
                {
                    SessionManager.DoubtTwoStoryMap.CommonDto = result.CommonDto;
                    SessionManager.DoubtTwoStoryMap.DoubtDtoList = result.TabDataContainer;
                    SessionManager.DoubtTwoStoryMap.Tab = StoryMapTab.DoubtPart;
                    SessionManager.DoubtTwoStoryMap.EpisodeTypeId = 0;
                    IsSceneBasePanelDestroy = true;
                });
                action.Execute(null);
            };
            // The new icon only appears on the inactive tab, and only when the common data flags
            // new Doubt part content.
            if (SessionManager.DoubtTwoStoryMap.CommonDto.HasDoubtPartNewInfo)
            {
                builder.Children.Add(CreateNewIconBuilder());
            }
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateEventPartTabBuilder(bool isTabON, VFPosition position)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.LocalPosition = position;
        builder.SE = ResourceSE.SE_01;
        if (isTabON)
        {
            builder.Texture = DoubtTwoStoryMapDoubtPartTexture.TabEventOn;
            builder.NameAndDepth = Depth.TabEventOn;
        }
        else
        {
            builder.Texture = DoubtTwoStoryMapDoubtPartTexture.TabEventOff;
            builder.NameAndDepth = Depth.TabEventOff;
            builder.OnClick += () =>
            {
                StoryMapEventDao action = new StoryMapEventDao(result =>
                {
                    // Unlike the Event branch of Dao, this does not copy CommonDto into
                    // DoubtTwoStoryMap, so the rebuilt tabs read the new-info flags already stored
                    // there.
                    SessionManager.StoryMap.CommonDto = result.CommonDto;
                    SessionManager.StoryMap.EventTab = result.TabDataContainer;
                    SessionManager.DoubtTwoStoryMap.Tab = StoryMapTab.Event;
                    SessionManager.DoubtTwoStoryMap.EpisodeTypeId = 0;
                    IsSceneBasePanelDestroy = true;
                });
                action.Execute(null);
            };
            if (SessionManager.DoubtTwoStoryMap.CommonDto.HasEventNewInfo)
            {
                builder.Children.Add(CreateNewIconBuilder());
            }
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateNewIconBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(29, 23, 0);
        builder.NameAndDepth = Depth.NewIcon;
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.TabNewIcon;
        // Without a collider the icon does not take taps away from the tab button under it.
        builder.HasBoxCollider = false;
        return builder;
    }

}
