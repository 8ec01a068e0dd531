/*
 * Builds a vertical scroll view of per-episode clear lamps inside the status popup's base panel.
 * DoubtStatusList must be assigned before Create. Its entries take episode ids from 21 upward, the
 * first entry is skipped, and each later entry becomes a row holding an episode icon and four
 * lamps. CurrentPositionFrame is shared static state: Create resets it, and it drops by 55 after
 * each row. IsDoubPartScrollDestroy or the popup mask's destroy flag removes the scroll view, and
 * the flag is cleared afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtTwoStatusPopupDoubtPartBuildHelper
{
    /// <summary>
    /// Read by a foreach in CreateEndLampScrollViewPanel, so it must be set before Create. List
    /// order decides each entry's episode id.
    /// </summary>
    public static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;
    /// <summary>
    /// Setting this to true asks for the scroll view to be destroyed. AfterDestroy puts it back to
    /// false.
    /// </summary>
    public static bool IsDoubPartScrollDestroy;

    /// <summary>
    /// Each member is used as a NameAndDepth; the lamps share an order with the icon, the line and
    /// the subject.
    /// </summary>
    enum Depth
    {
        Base,
        DoubtIcon,
        Line,
        Subject,
        TrueEndLamp,
        SecretEndLamp,
        LoveEndLamp,
        DameoEndLamp
    }

    /// <summary>
    /// Y position for the next row; it starts at 209 and falls by 55 per row.
    /// </summary>
    static float CurrentPositionFrame = 209f;

    public static void Create()
    {
        // The field is static and keeps its value after a popup closes, so without this reset a
        // second Create would place rows below where the last run ended.
        CurrentPositionFrame = 209f;
        IsDoubPartScrollDestroy = false;
        CreateEndLampScrollViewPanel().Create(DoubtTwoStatusPopupBuildHelper.PopupBasePanelGameObject);
    }

    static IVFPanelBuilder CreateEndLampScrollViewPanel()
    {
        // Episode id given to the first list entry; it goes up by one for every entry, skipped or
        // not.
        int episodeId = 21;
        // The UIScrollView component is disabled by AddSetting once the object exists, so the
        // Movement and DragEffect settings stay inactive while it is off.
        var scrollView = new VFScrollViewBuilder(null) {
            NameAndDepth = PanelDepth.StatusPopupScrollView,
            Height = 513,
            Width = 380,
            Movement = UIScrollView.Movement.Vertical,
            DragEffect = UIScrollView.DragEffect.MomentumAndSpring,
            Position = new VFPosition(0, -60),
            DisableDragIfFits = false,
            Children = {
                CreateSubjectBuilder()
            },
            AddSetting = gameObject => gameObject.GetComponent<UIScrollView>().enabled = false
        };
        // Example: with four entries the ids are 21, 22, 23 and 24. Id 21 is skipped, and the rest
        // get rows at y 209, 154 and 99.
        foreach (var dto in DoubtStatusList) {
            // Only the first entry (id 21) fails this test, so it gets no row.
            if (episodeId > 21) {
                scrollView.Children.Add(CreateScrollViewPartsBuilder(dto, episodeId));
                // Called after the row builder has read CurrentPositionFrame, so each row uses the
                // value from before the shift.
                MoveNextPosition();
            }
            ++episodeId;
        }
        // The scroll view is removed when either this helper's flag or the popup mask panel's flag
        // is true.
        scrollView.IsDestroy = () => IsDoubPartScrollDestroy || DoubtTwoStatusPopupBuildHelper.IsPopupMaskPanelDestroy;
        // Clears the request so the next Create does not destroy its scroll view at once.
        scrollView.AfterDestroy = () => IsDoubPartScrollDestroy = false;
        return scrollView;
    }

    /// <summary>
    /// Header placed at y 246, above the first row at 209, and added to the scroll view before any
    /// row.
    /// </summary>
    static IVFGameObjectBuilder CreateSubjectBuilder()
    {
        return new VFGameObjectBuilder(null) {
            NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.Subject,
            Texture = StatusPopupTexture.DoubtTwoSubject,
            LocalPosition = new VFPosition(0, 246),
        };
    }

    static IVFGameObjectBuilder CreateScrollViewPartsBuilder(StatusPopupDoubtPartStatusDto dto, int episodeId)
    {
        // Row container at the current y; the icon and lamps are placed relative to it.
        var builder = new VFGameObjectBuilder(null) {
            NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.Base,
            Height = 60,
            Width = 400,
            LocalPosition = new VFPosition(0, CurrentPositionFrame),
        };
        // The icon comes first, then lamps from left to right at x -141, -58, 25 and 122.
        builder.Children.AddRange(CreateScrollViewPartsBuilderList(dto, episodeId));
        return builder;
    }

    static IList<IVFGameObjectBuilder> CreateScrollViewPartsBuilderList(StatusPopupDoubtPartStatusDto dto, int episodeId)
    {
        var list = new List<IVFGameObjectBuilder>();
        list.Add(CreateDoubtIConBuilder(episodeId));
        list.Add(CreateTrueEndLampBuilder(dto.IsTrueEndClear));
        list.Add(CreateSecretEndLampBuilder(dto.IsSecretEndClear));
        list.Add(CreateLoveEndLampBuilder(dto.IsLoveEndClear));
        list.Add(CreateDameoEndLampBuilder(dto.IsDameoEndClear));
        return list;
    }

    static IVFGameObjectBuilder CreateDoubtIConBuilder(int episodeId)
    {
        // The icon sits at y 10 in the row and the lamps at y -13.
        var position = new VFPosition(-129f, 10, 0);
        var builder = new VFGameObjectBuilder(null) {
            NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.DoubtIcon,
            LocalPosition = position,
            HasBoxCollider = false,
            Children = {
                CreateLineBuilder()
            }
        };
        // Ids 22 to 30 select one of nine sprites. Any other id leaves Sprite unset, so a tenth
        // row (id 31) would have no icon image.
        switch (episodeId) {
        case 22: builder.Sprite = StatusPopupAtlas.DoubtPart1st; break;
        case 23: builder.Sprite = StatusPopupAtlas.DoubtPart2nd; break;
        case 24: builder.Sprite = StatusPopupAtlas.DoubtPart3rd; break;
        case 25: builder.Sprite = StatusPopupAtlas.DoubtPart4th; break;
        case 26: builder.Sprite = StatusPopupAtlas.DoubtPart5th; break;
        case 27: builder.Sprite = StatusPopupAtlas.DoubtPart6th; break;
        case 28: builder.Sprite = StatusPopupAtlas.DoubtPart7th; break;
        case 29: builder.Sprite = StatusPopupAtlas.DoubtPart8th; break;
        case 30: builder.Sprite = StatusPopupAtlas.DoubtPart9th; break;
        }
        return builder;
    }

    /// <summary>
    /// Child of the icon, so x 174 is measured from the icon's position.
    /// </summary>
    static IVFGameObjectBuilder CreateLineBuilder()
    {
        var position = new VFPosition(174, 0, 0);
        return new VFGameObjectBuilder(null) {
            NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.Line,
            Sprite = StatusPopupAtlas.DoubtPartLine,
            LocalPosition = position,
        };
    }

    /// <summary>
    /// Only the texture depends on isClear: On when cleared, Off otherwise. Position and depth are
    /// the same either way.
    /// </summary>
    static IVFGameObjectBuilder CreateTrueEndLampBuilder(bool isClear)
    {
        var builder = new VFGameObjectBuilder(null) {
            LocalPosition  = new VFPosition(-141f, -13f, 0f),
            HasBoxCollider = false
        };
        if (isClear) {
            builder.Texture = DoubtTwoStatusPopupTexture.TrueEndOn;
            builder.NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.TrueEndLamp;
        } else {
            builder.Texture = DoubtTwoStatusPopupTexture.TrueEndOff;
            builder.NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.TrueEndLamp;
        }
        return builder;
    }

    /// <summary>
    /// Same pattern as the true-end lamp, at x -58 with the secret-end textures.
    /// </summary>
    static IVFGameObjectBuilder CreateSecretEndLampBuilder(bool isClear)
    {
        var builder = new VFGameObjectBuilder(null) {
            HasBoxCollider = false,
            LocalPosition = new VFPosition(-58f, -13f, 0f)
        };
        if (isClear) {
            builder.Texture = DoubtTwoStatusPopupTexture.SecretEndOn;
            builder.NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.SecretEndLamp;
        } else {
            builder.Texture = DoubtTwoStatusPopupTexture.SecretEndOff;
            builder.NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.SecretEndLamp;
        }
        return builder;
    }

    /// <summary>
    /// Same pattern, at x 25 with the love-end textures.
    /// </summary>
    static IVFGameObjectBuilder CreateLoveEndLampBuilder(bool isClear)
    {
        var builder = new VFGameObjectBuilder(null) {
            HasBoxCollider = false,
            LocalPosition = new VFPosition(25, -13, 0f)
        };
        if (isClear) {
            builder.Texture = DoubtTwoStatusPopupTexture.LoveEndOn;
            builder.NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.LoveEndLamp;
        } else {
            builder.Texture = DoubtTwoStatusPopupTexture.LoveEndOff;
            builder.NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.LoveEndLamp;
        }
        return builder;
    }

    /// <summary>
    /// Same pattern, at x 122; the textures used are DamemberEndOn and DamemberEndOff.
    /// </summary>
    static IVFGameObjectBuilder CreateDameoEndLampBuilder(bool isClear)
    {
        var builder = new VFGameObjectBuilder(null) {
            HasBoxCollider = false,
            LocalPosition  = new VFPosition(122f, -13f, 0f)
        };
        if (isClear) {
            builder.Texture = DoubtTwoStatusPopupTexture.DamemberEndOn;
            builder.NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.DameoEndLamp;
        } else {
            builder.Texture = DoubtTwoStatusPopupTexture.DamemberEndOff;
            builder.NameAndDepth = DoubtTwoStatusPopupDoubtPartBuildHelper.Depth.DameoEndLamp;
        }
        return builder;
    }

    /// <summary>
    /// Moves the next row 55 units down; for example, 209 becomes 154.
    /// </summary>
    static void MoveNextPosition()
    {
        CurrentPositionFrame -= 55f;
    }
}
