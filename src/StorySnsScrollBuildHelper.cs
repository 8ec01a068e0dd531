/*
 * Builds the story SNS scroll view panel, choosing its start position and clip offset from the
 * saved scroll offset and the kind of content, and filling it with child builders from the
 * timeline, post, comment, timeline-link and profile helpers. The created GameObject is kept in a
 * static field so PositionY, OffsetY and the drag toggling can reach it; PositionY therefore needs
 * AddSetting to have run first. Stop and Start flip a flag that the panel's UpdateOffset callback
 * turns into a drag-effect change, which is how the profile helper freezes scrolling during an
 * effect.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StorySnsScrollBuildHelper
{
    public const float DefaultTopPositionY = -4.0f;
    public const float SoftnessHeight = 9.0f;
    /// <summary>
    /// Works out to -15.
    /// </summary>
    private const float InitTopPositionY = DefaultTopPositionY - 11.0f;

    public static int DisplayHeight
    {
        // Visible scroll height is the body area minus 162, using the header-only body area while
        // searching.
        get
        {
            if (SessionManager.StorySns.IsSearch)
            {
                return (int)(ScreenUtil.BodyAreaHeightOnlyHeader - 162);
            }
            return (int)(ScreenUtil.BodyAreaHeight - 162);
        }
    }

    public static float OffsetY
    {
        get
        {
            // Returns 0 until the panel has been created.
            if (ScrollObject == null)
            {
                return 0;
            }
            return ScrollObject.GetComponent<UIPanel>().clipOffset.y;
        }
    }

    /// <summary>
    /// Unlike OffsetY this has no null check, so it needs ScrollObject set.
    /// </summary>
    public static float PositionY { get { return ScrollObject.transform.localPosition.y; } }

    private static GameObject ScrollObject;
    /// <summary>
    /// Toggled by Stop and Start and read on each UpdateOffset call.
    /// </summary>
    private static bool IsScroll = true;

    public static IVFPanelBuilder CreatePanelBuilder(StorySnsBuildDto buildDto)
    {
        // Tracks whether drag is currently disabled, so dragEffect is written only when the flag
        // changes.
        bool isGetOffset = false;
        float initY;
        if (SessionManager.StorySns.IsSearch)
        {
            // Search mode shifts up by the saved offset; e.g. offset 100 gives -15 - 100 + 3 =
            // -112.
            initY = InitTopPositionY - SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY + 3;
        }
        else
        {
            // Outside search, offset 0 gives -8, while offset 50 gives -15 + 7 + (35 - 50) = -23.
            if (SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY == 0)
            {
                initY = InitTopPositionY + 7;
            }
            else
            {
                initY = InitTopPositionY + 7 + (35 - SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
            }
        }

        var builder = new VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.ScrollView,
            Height = DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            DisableDragIfFits = true,
            MarginTop = VFSettingManager.Config.BaseHeight / 2,
            MarginBottom = VFSettingManager.Config.BaseHeight / 2,
            Position = new VFPosition(0, initY, 0),
        };
        // Children come in the fixed section order built by CreateChildrenBuilderList.
        builder.Children.AddRange(CreateChildrenBuilderList(buildDto));
        builder.AddSetting += gameObject =>
        {
            // Stored for PositionY, OffsetY and the drag toggling in UpdateOffset.
            ScrollObject = gameObject;

            if (SessionManager.StorySns.IsSearch)
            {
                // Search adds 4, 8 or -10 to the saved offset depending on whether a timeline with
                // posts, a timeline-link list or other content is shown.
                if (buildDto.Timeline != null && buildDto.PostList != null)
                {
                    ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, 4 + SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                }
                else if (buildDto.TimelineLinkList != null)
                {
                    ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, 8 + SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                }
                else
                {
                    ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, -10 + SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                }
            }
            else
            {
                if (buildDto.Timeline != null && buildDto.PostList != null)
                {
                    // Outside search the saved offset is used as is, except that zero falls back
                    // to a per-content default of 45, 40 or 35.
                    if (SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY == 0)
                    {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, 45);
                    }
                    else
                    {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                    }
                }
                else if (buildDto.TimelineLinkList != null)
                {
                    if (SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY == 0)
                    {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, 40);
                    }
                    else
                    {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                    }
                }
                else
                {
                    if (SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY == 0)
                    {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, 35);
                    }
                    else
                    {
                        ScrollObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
                    }
                }
            }
        };
        builder.UpdateOffset = () =>
        {
            // Both branches return null; the callback only switches the drag effect on a change in
            // IsScroll.
            if (IsScroll)
            {
                if (isGetOffset)
                {
                    // Restores normal dragging once scrolling is allowed again.
                    ScrollObject.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
                    isGetOffset = false;
                }
                return null;
            }
            else
            {
                if (!isGetOffset)
                {
                    // Turning off the drag effect keeps the view still while a profile effect is
                    // pending.
                    ScrollObject.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.None;
                    isGetOffset = true;
                }
                return null;
            }
        };

        return builder;
    }

    public static void Stop()
    {
        IsScroll = false;
    }

    public static void Start()
    {
        IsScroll = true;
    }

    private static IList<IVFGameObjectBuilder> CreateChildrenBuilderList(StorySnsBuildDto buildDto)
    {
        // Each section is added only when its list is non-null, with profiles last, so profile
        // entries sit below any other content.
        var list = new List<IVFGameObjectBuilder>();

        if (buildDto.Timeline != null)
        {
            list.AddRange(StorySnsTimelineBuildHelper.CreateBuilderList(buildDto.Timeline));
        }

        if (buildDto.PostList != null)
        {
            var helper = new StorySnsPostBuildHelper();
            list.AddRange(helper.CreateBuilderList(buildDto.PostList));
        }

        if (buildDto.CommentList != null)
        {
            list.AddRange(StorySnsCommentBuildHelper.CreateBuilderList(buildDto.CommentList));
        }

        if (buildDto.TimelineLinkList != null)
        {
            var helper = new StorySnsTimelineLinkBuildHelper();
            list.AddRange(helper.CreateBuilderList(buildDto.TimelineLinkList));
        }

        if (buildDto.ProfileList != null)
        {
            list.AddRange(StorySnsProfileBuildHelper.CreateBuilderList(buildDto.ProfileList));
        }

        return list;
    }
}
