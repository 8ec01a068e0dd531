/*
 * Builds the status popup from builder objects. A mask panel holds the dimmed backdrop and a base
 * panel with the background and close button. Once a data access object returns doubt-part status,
 * an update-parts panel is added with two tabs and either the doubt or the love content. Panels
 * are torn down by polling shared static flags through IsDestroy, and AfterDestroy rebuilds the
 * update-parts panel on a tab switch. Create must run first, because the callback attaches content
 * to the base panel object stored by that panel's AddSetting handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StatusPopupBuildHelper
{
    /// <summary>
    /// Values passed as NameAndDepth for each popup element; each tab has separate on and off
    /// entries, so its active and inactive versions get different values.
    /// </summary>
    private enum Depth
    {
        Mask,
        TabBackground,
        PopupBackground,
        TabLoveOff,
        TabDoubtOff,
        TabLoveOn,
        TabDoubtOn,
        MotedoScore,
        TotalMilume,
        Title,
        CloseButton
    }

    /// <summary>
    /// Selects the content the update-parts panel shows; it is read when that panel and its tab row
    /// are built.
    /// </summary>
    private enum StatusPopupType
    {
        DoubtPart,
        LovePart
    }

    /// <summary>
    /// Set by the base panel's AddSetting handler and used as the parent of every update-parts
    /// panel, so it stays null until the base panel has been set up.
    /// </summary>
    public static GameObject PopupBasePanelGameObject;
    /// <summary>
    /// Set by the close button and polled by the mask, tab and update-parts panels to decide when
    /// to destroy themselves.
    /// </summary>
    public static bool IsPopupMaskPanelDestroy;
    /// <summary>
    /// Set by clicking an inactive tab, so the tab and update-parts panels are destroyed and
    /// rebuilt for the new Type.
    /// </summary>
    public static bool IsUpdatePartsDestroy;
    /// <summary>
    /// Episode id saved on open during an event season and written back when the close button is
    /// clicked.
    /// </summary>
    public static int ReservedEventEpisodeId;

    private static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;

    public static string Title { get; set; }

    public static int MotedoScore { get; set; }

    public static int TotalMilume { get; set; }

    public static void Create()
    {
        // Clears the shared flags first, so a close or tab switch left over from an earlier popup
        // cannot destroy the new panels at once.
        StatusPopupBuildHelper.PopupBasePanelGameObject = null;
        StatusPopupBuildHelper.IsPopupMaskPanelDestroy = false;
        StatusPopupBuildHelper.IsUpdatePartsDestroy = false;

        // Only in an event season is the current episode id saved, so the close button can restore
        // it.
        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            StatusPopupBuildHelper.ReservedEventEpisodeId = SessionManager.Story.EpisodeId;
        }

        // The mask and base panels are built now, while the content waits for the data access call
        // below, whose callback builds it.
        StatusPopupBuildHelper.CreatePopupMaskPanelBuilder().Create();

        var dao = new StatusPopupDoubtPartDao(StatusPopupBuildHelper.DaoCallBack);
        dao.Execute();
    }

    private static StatusPopupType Type { get; set; }

    /// <summary>
    /// Hands the fetched list to the doubt-part helper before building the tabs and content under
    /// the base panel object.
    /// </summary>
    private static void DaoCallBack(IList<StatusPopupDoubtPartStatusDto> dtoList)
    {
        StatusPopupDoubtPartBuildHelper.DoubtStatusList = dtoList;
        StatusPopupBuildHelper.CreateUpdatePartsPanelBuilder().Create(StatusPopupBuildHelper.PopupBasePanelGameObject);
    }

    private static IVFPanelBuilder CreatePopupMaskPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.PopupMask
        };
        builder.Children.Add(CreateCommonMask());
        builder.Children.Add(CreatePopupBasePanelBuilder());

        // Polled predicate; it turns true once the close button sets the flag.
        builder.IsDestroy += () => StatusPopupBuildHelper.IsPopupMaskPanelDestroy;
        // Returns Type to DoubtPart, so the next popup opens on the doubt tab.
        builder.AfterDestroy += () => StatusPopupBuildHelper.Type = StatusPopupType.DoubtPart;

        return builder;
    }

    private static IVFPanelBuilder CreatePopupBasePanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StatusPopup
        };

        builder.Children.Add(CreatePopupBackgroundBuilder());
        builder.Children.Add(CreateCloseButton());

        builder.AddSetting += (gameObject) =>
            StatusPopupBuildHelper.PopupBasePanelGameObject = gameObject;

        builder.Animation = new PopupAnimation();

        return builder;
    }

    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            Position = new VFPosition(0, -13.5f, 0),
            Texture = StatusPopupTexture.BgPopUp,
            NameAndDepth = Depth.PopupBackground,
            HasBoxCollider = false
        };
    }

    private static VFGameObjectBuilder CreateCommonMask()
    {
        return new VFGameObjectBuilder
        {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    private static VFButtonBuilder CreateCloseButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5f, -370f, 0);
        builder.SE = ResourceSE.SE_02;

        // Restores the saved episode id for event seasons, then raises the flag that destroys the
        // mask panel and everything built under it.
        builder.OnClick += () =>
        {
            if (SessionManager.Story.SeasonId == SeasonId.Event)
            {
                SessionManager.Story.EpisodeId = ReservedEventEpisodeId;
            }
            StatusPopupBuildHelper.IsPopupMaskPanelDestroy = true;
        };

        return builder;
    }

    /// <summary>
    /// Builds the unit that is destroyed and rebuilt on every tab switch: the tab row plus the
    /// content helper for the current Type.
    /// </summary>
    private static IVFPanelBuilder CreateUpdatePartsPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StatusPopupUpdateParts
        };

        builder.Children.Add(CreateTabPanelBuilder());

        // Type is read here while the builder is assembled, so the rebuild in AfterDestroy uses
        // the tab just chosen before Type is reset.
        switch (StatusPopupBuildHelper.Type)
        {
            case StatusPopupType.DoubtPart:
                StatusPopupDoubtPartBuildHelper.Create();
                break;
            case StatusPopupType.LovePart:
                StatusPopupLovePartBuildHelper.Create();
                break;
        }

        builder.IsDestroy += () =>
            StatusPopupBuildHelper.IsPopupMaskPanelDestroy || StatusPopupBuildHelper.IsUpdatePartsDestroy;

        // After a tab switch, clears the flag and builds a fresh panel for the Type the tab click
        // set; after a close only the resets run. Both paths clear the mask flag and return Type
        // to DoubtPart.
        builder.AfterDestroy += () =>
        {
            if (StatusPopupBuildHelper.IsUpdatePartsDestroy)
            {
                StatusPopupBuildHelper.IsUpdatePartsDestroy = false;
                StatusPopupBuildHelper.CreateUpdatePartsPanelBuilder().Create(StatusPopupBuildHelper.PopupBasePanelGameObject);
            }
            StatusPopupBuildHelper.IsPopupMaskPanelDestroy = false;
            StatusPopupBuildHelper.Type = StatusPopupType.DoubtPart;
        };

        return builder;
    }

    /// <summary>
    /// Number formatted by StringUtil.FormatNumber on one line that shrinks to fit 148 by 40,
    /// placed at x -95; the total label mirrors it at x 95.
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.MotedoScore,
            Message = new VFMessage(StringUtil.FormatNumber(StatusPopupBuildHelper.MotedoScore)),
            Position = new VFPosition(-95, 93, 0),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.gray,
            Width = 148,
            Height = 40,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    private static IVFGameObjectBuilder CreateCurrentTotalMilumeLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.TotalMilume,
            Message = new VFMessage(StringUtil.FormatNumber(StatusPopupBuildHelper.TotalMilume)),
            Position = new VFPosition(95, 93, 0),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.gray,
            Width = 148,
            Height = 40,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// Shows the Title property in a wider 300 by 45 box, shrinking to fit a single line.
    /// </summary>
    private static IVFGameObjectBuilder CreateCurrentTitleLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Title,
            Message = new VFMessage(StatusPopupBuildHelper.Title),
            Position = new VFPosition(33, 167, 0),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.black,
            Width = 300,
            Height = 45,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    private static IVFPanelBuilder CreateTabPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StatusPopupTab,
            Position = new VFPosition(0, 0, 0)
        };

        builder.Children.Add(CreateTabAreaBuilder());

        // Same condition as the update-parts panel, so the tab row goes away on a close as well as
        // on a tab switch.
        builder.IsDestroy += () =>
            StatusPopupBuildHelper.IsPopupMaskPanelDestroy || StatusPopupBuildHelper.IsUpdatePartsDestroy;

        return builder;
    }

    private static IVFGameObjectBuilder CreateTabAreaBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.TabBackground,
            Position = new VFPosition(0, 310, 0)
        };

        // The active tab sits 6 units higher: on the doubt tab, doubt is at (-69, 324) and love at
        // (116, 318); on the love tab, doubt moves to (-108, 318) and love to (77, 324).
        switch (StatusPopupBuildHelper.Type)
        {
            case StatusPopupType.DoubtPart:
                builder.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(-69, 324f, 0)));
                builder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(116, 318, 0)));
                break;
            case StatusPopupType.LovePart:
                builder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-108, 318, 0)));
                builder.Children.Add(CreateLovePartTabBuilder(true, new VFPosition(77, 324, 0)));
                break;
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateDougtPartTabBuilder(bool isTabON, VFPosition position)
    {
        var builder = new VFButtonBuilder
        {
            Position = position,
            SE = ResourceSE.SE_01,
            Hover = Color.white
        };

        // Only the inactive tab gets a click handler; the active tab just shows its On texture.
        if (isTabON)
        {
            builder.Texture = StatusPopupTexture.TabDoubtOn;
            builder.NameAndDepth = Depth.TabDoubtOn;
        }
        else
        {
            builder.Texture = StatusPopupTexture.TabDoubtOff;
            builder.NameAndDepth = Depth.TabDoubtOff;
            // Sets the new Type, flags the love part's scroll for destruction, then raises
            // IsUpdatePartsDestroy to start the rebuild.
            builder.OnClick += () =>
            {
                StatusPopupBuildHelper.Type = StatusPopupType.DoubtPart;
                StatusPopupLovePartBuildHelper.IsLovePartScrollDestroy = true;
                StatusPopupBuildHelper.IsUpdatePartsDestroy = true;
            };
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateLovePartTabBuilder(bool isTabON, VFPosition position)
    {
        var builder = new VFButtonBuilder
        {
            Position = position,
            SE = ResourceSE.SE_01,
            Hover = Color.white
        };

        if (isTabON)
        {
            builder.Texture = StatusPopupTexture.TabLoveOn;
            builder.NameAndDepth = Depth.TabLoveOn;
        }
        else
        {
            builder.Texture = StatusPopupTexture.TabLoveOff;
            builder.NameAndDepth = Depth.TabLoveOff;
            // Mirror of the doubt tab: selects LovePart, flags the doubt part's scroll and starts
            // the rebuild.
            builder.OnClick += () =>
            {
                StatusPopupBuildHelper.Type = StatusPopupType.LovePart;
                StatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = true;
                StatusPopupBuildHelper.IsUpdatePartsDestroy = true;
            };
        }

        return builder;
    }
}
