/*
 * Builds the scrollable list on the status popup that shows, for each episode, which of four
 * endings have been cleared. Callers set DoubtStatusList first. Create then resets the shared row
 * position and destroy flag, builds a scroll view with a heading and one row per list entry, and
 * creates it under the popup's base panel game object. Rows are stacked using a static y position
 * that each row reads and MoveNextPosition then lowers. The view is torn down when its own flag or
 * the popup mask panel's destroy flag is set, and its own flag is cleared afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;


public static class StatusPopupDoubtPartBuildHelper
{
    /// <summary>
    /// Must be assigned before Create: a null list makes the foreach throw, and an empty one yields
    /// only the heading.
    /// </summary>
    public static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;

    /// <summary>
    /// Y of the next row. The first row is placed at 209 and each later one 55 lower.
    /// </summary>
    private static float CurrentPositionFrame = 209f;
    /// <summary>
    /// Requests teardown of the scroll view. It is reset to false on Create and after destruction.
    /// </summary>
    public static bool IsDoubPartScrollDestroy;

    enum Depth
    {
        Base,
        DoubtIcon,
        Line,
        Subject,
        TrueEndLamp,
        SecretEndLamp,
        LoveEndLamp,
        DameoEndLamp,
    }
    public static void Create()
    {
        // The position is static, so without this reset a second Create would continue from where
        // the previous popup's rows ended.
        CurrentPositionFrame = 209f;
        IsDoubPartScrollDestroy = false;
        IVFGameObjectBuilder baseBuilder = CreateEndLampScrollViewPanel();
        baseBuilder.Create(StatusPopupBuildHelper.PopupBasePanelGameObject);
    }
    private static IVFPanelBuilder CreateEndLampScrollViewPanel()
    {
        // Episodes are numbered from 1 in list order, and the number only picks the icon sprite.
        int episodeId = 1;

        var scrollView = new VFScrollViewBuilder();
        scrollView.NameAndDepth = PanelDepth.StatusPopupScrollView;
        scrollView.Height = 513;
        scrollView.Width = 380;
        scrollView.Movement = UIScrollView.Movement.Vertical;
        scrollView.DragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        scrollView.Position = new VFPosition(0, -60, 0);
        scrollView.DisableDragIfFits = false;
        scrollView.Children.Add(CreateSubjectBuilder());
        // The UIScrollView component is disabled as soon as the object exists, so the movement and
        // drag settings above are configured but left inactive.
        scrollView.AddSetting += (gameObject =>
        {
            gameObject.GetComponent<UIScrollView>().enabled = false;
        });

        foreach (var doubtStatus in DoubtStatusList)
        {
            // Each row reads CurrentPositionFrame before MoveNextPosition lowers it, so three
            // entries put rows at 209, 154 and 99.
            scrollView.Children.Add(CreateScrollViewPartsBuilder(doubtStatus, episodeId));
            MoveNextPosition();
            episodeId++;
        }
        // Either this part's own flag or the popup mask panel's flag triggers destruction.
        scrollView.IsDestroy += () => { return IsDoubPartScrollDestroy || StatusPopupBuildHelper.IsPopupMaskPanelDestroy; };
        scrollView.AfterDestroy += () => { IsDoubPartScrollDestroy = false; };
        return scrollView;
    }

    private static IVFGameObjectBuilder CreateSubjectBuilder()
    {
        var subject = new VFGameObjectBuilder();
        subject.NameAndDepth = Depth.Subject;
        subject.Texture = StatusPopupTexture.DoubtPartSubject;
        // The heading sits at y 246, above the first row at 209.
        subject.LocalPosition = new VFPosition(0, 246, 0);
        return subject;
    }

    private static IVFGameObjectBuilder CreateScrollViewPartsBuilder(StatusPopupDoubtPartStatusDto dto, int episodeId)
    {
        var scrollViewPanel = new VFGameObjectBuilder();
        scrollViewPanel.NameAndDepth = Depth.Base;
        scrollViewPanel.Height = 60;
        scrollViewPanel.Width = 400;
        // Children are positioned relative to this 400 by 60 container.
        scrollViewPanel.LocalPosition = new VFPosition(0, CurrentPositionFrame, 0);
        scrollViewPanel.Children.AddRange(CreateScrollViewPartsBuilderList(dto, episodeId));
        return scrollViewPanel;
    }

    private static IList<IVFGameObjectBuilder> CreateScrollViewPartsBuilderList(StatusPopupDoubtPartStatusDto dto, int episodeId)
    {
        var list = new List<IVFGameObjectBuilder>();
        list.Add(CreateDoubtIConBuilder(episodeId));
        list.Add(CreateTrueEndLampBuilder(dto.IsTrueEndClear));
        list.Add(CreateSecretEndLampBuilder(dto.IsSecretEndClear));
        list.Add(CreateLoveEndLampBuilder(dto.IsLoveEndClear));
        list.Add(CreateDameoEndLampBuilder(dto.IsDameoEndClear));
        return list;
    }

    /// <summary>
    /// Carries the divider line as a child. Episode ids 1 to 9 map to their own sprites, and any
    /// other id leaves the icon without a sprite.
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtIConBuilder(int episodeId)
    {
        var doubtIcon = new VFGameObjectBuilder();
        VFPosition pos = new VFPosition(-129f, 10, 0);
        doubtIcon.NameAndDepth = Depth.DoubtIcon;
        doubtIcon.LocalPosition = pos;
        doubtIcon.HasBoxCollider = false;
        doubtIcon.Children.Add(CreateLineBuilder());
        switch (episodeId)
        {
            case 1:
                doubtIcon.Sprite = StatusPopupAtlas.DoubtPart1st;
                break;
            case 2:
                doubtIcon.Sprite = StatusPopupAtlas.DoubtPart2nd;
                break;
            case 3:
                doubtIcon.Sprite = StatusPopupAtlas.DoubtPart3rd;
                break;
            case 4:
                doubtIcon.Sprite = StatusPopupAtlas.DoubtPart4th;
                break;
            case 5:
                doubtIcon.Sprite = StatusPopupAtlas.DoubtPart5th;
                break;
            case 6:
                doubtIcon.Sprite = StatusPopupAtlas.DoubtPart6th;
                break;
            case 7:
                doubtIcon.Sprite = StatusPopupAtlas.DoubtPart7th;
                break;
            case 8:
                doubtIcon.Sprite = StatusPopupAtlas.DoubtPart8th;
                break;
            case 9:
                doubtIcon.Sprite = StatusPopupAtlas.DoubtPart9th;
                break;
            default:
                break;

        }
        return doubtIcon;
    }

    private static IVFGameObjectBuilder CreateLineBuilder()
    {
        var Line = new VFGameObjectBuilder();
        Line.NameAndDepth = Depth.Line;
        Line.Sprite = StatusPopupAtlas.DoubtPartLine;
        // Offset 174 to the right, relative to the icon it belongs to.
        Line.LocalPosition = new VFPosition(174, 0, 0);
        return Line;
    }

    /// <summary>
    /// All four lamp builders follow one pattern: a lamp at y -13 with no box collider, showing the
    /// On sprite when the flag is set and the Off sprite otherwise. Only the depth and x differ:
    /// -140, -51, 37.5 and 131.
    /// </summary>
    private static IVFGameObjectBuilder CreateTrueEndLampBuilder(bool isClear)
    {
        var trueEndLamp = new VFGameObjectBuilder();
        VFPosition pos = new VFPosition(-140, -13, 0);
        trueEndLamp.LocalPosition = pos;
        trueEndLamp.HasBoxCollider = false;
        if (isClear)
        {
            trueEndLamp.Sprite = StatusPopupAtlas.TrueEndOn;
            trueEndLamp.NameAndDepth = Depth.TrueEndLamp;
        }
        else
        {
            trueEndLamp.Sprite = StatusPopupAtlas.TrueEndOff;
            trueEndLamp.NameAndDepth = Depth.TrueEndLamp;
        }
        return trueEndLamp;
    }

    private static IVFGameObjectBuilder CreateSecretEndLampBuilder(bool isClear)
    {
        var secretEndLamp = new VFGameObjectBuilder();
        secretEndLamp.HasBoxCollider = false;
        VFPosition pos = new VFPosition(-51, -13, 0);
        secretEndLamp.LocalPosition = pos;
        if (isClear)
        {
            secretEndLamp.Sprite = StatusPopupAtlas.SecretEndOn;
            secretEndLamp.NameAndDepth = Depth.SecretEndLamp;
        }
        else
        {
            secretEndLamp.Sprite = StatusPopupAtlas.SecretEndOff;
            secretEndLamp.NameAndDepth = Depth.SecretEndLamp;
        }
        return secretEndLamp;
    }

    private static IVFGameObjectBuilder CreateLoveEndLampBuilder(bool isClear)
    {
        var loveEndLamp = new VFGameObjectBuilder();
        loveEndLamp.HasBoxCollider = false;
        VFPosition pos = new VFPosition(37.5f, -13, 0);
        loveEndLamp.LocalPosition = pos;
        if (isClear)
        {
            loveEndLamp.Sprite = StatusPopupAtlas.LoveEndOn;
            loveEndLamp.NameAndDepth = Depth.LoveEndLamp;
        }
        else
        {
            loveEndLamp.Sprite = StatusPopupAtlas.LoveEndOff;
            loveEndLamp.NameAndDepth = Depth.LoveEndLamp;
        }
        return loveEndLamp;
    }

    private static IVFGameObjectBuilder CreateDameoEndLampBuilder(bool isClear)
    {
        var dameoEndLamp = new VFGameObjectBuilder();
        dameoEndLamp.HasBoxCollider = false;
        VFPosition pos = new VFPosition(131, -13, 0);
        dameoEndLamp.LocalPosition = pos;
        if (isClear)
        {
            dameoEndLamp.Sprite = StatusPopupAtlas.DameoEndOn;
            dameoEndLamp.NameAndDepth = Depth.DameoEndLamp;
        }
        else
        {
            dameoEndLamp.Sprite = StatusPopupAtlas.DameoEndOff;
            dameoEndLamp.NameAndDepth = Depth.DameoEndLamp;
        }
        return dameoEndLamp;
    }

    /// <summary>
    /// Called after each row is built, so the next row lands 55 lower.
    /// </summary>
    private static void MoveNextPosition()
    {
        CurrentPositionFrame -= 55;
    }
}
