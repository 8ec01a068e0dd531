/*
 * Describes a searchable hotel-desk room as DTOs: one front angle on a background with five items,
 * each carrying comment lines shown when searched. Three items (plot, novel, memo) also carry
 * evidence ids and record them in a static list while being built. Create resets that list, builds
 * the room, then passes the list to the evidence bar helper. The clock and laptop only show
 * comments.
 */
using System.Collections.Generic;

/// <summary>
/// ホテルの机
/// </summary>
public static class StorySeekHotelDesk
{
    /// <summary>
    /// 奥行き
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Values run 0 to 5 in declaration order and set each item's NameAndDepth. They are
        /// independent of the order in which items are added to the angle.
        /// </summary>
        BgHomeFront,
        Clock,
        NotePc,
        Plot,
        Novel,
        Memo
    }

    /// <summary>
    /// Evidence ids for the three collectable desk items; the clock and laptop have none.
    /// </summary>
    private const int EvidenceIdPlot = 118;
    private const int EvidenceIdNovel = 119;
    private const int EvidenceIdMemo = 120;

    /// <summary>
    /// Filled as a side effect of CreatePlotDto, CreateNovelDto and CreateMemoDto.
    /// </summary>
    private static List<int> EvidenceIdList = new List<int>();

    public static StorySeekRoomDto Create()
    {
        // Replaced on each call, so a repeated Create does not add 118, 119 and 120 a second time.
        EvidenceIdList = new List<int>();
        // CreateAngleDtoList runs inside this initializer, so the list already holds 118, 119 and
        // 120 when it is passed on below. Moving the Init call above this would pass an empty
        // list.
        var room = new StorySeekRoomDto
        { 
            HomeDtoList = CreateAngleDtoList(), 
            IsLoop = false,
            StartIndex = 1
        };
        // 証拠バー作成用情報
        EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);
        return room;
    }

    /// <summary>
    /// 正面アングル
    /// </summary>
    /// <returns></returns>
    private static IList<StorySeekHomeAngleDto> CreateAngleDtoList()
    {
        IList<StorySeekHomeAngleDto> angleList = new List<StorySeekHomeAngleDto>();
        angleList.Add(CreateHomeFrontAngleDto());
        return angleList;
    }

    /// <summary>
    /// 正面のアングル
    /// </summary>
    /// <returns></returns>
    private static StorySeekHomeAngleDto CreateHomeFrontAngleDto()
    {
        var front = new StorySeekHomeAngleDto(StorySeekHotelDeskAtlas.Background);
        front.NameAndDepth = Depth.BgHomeFront;
        // Items are added in the order plot, novel, memo, clock, laptop. This also makes the
        // evidence ids enter the list in the order 118, 119, 120.
        front.ChildrenItems.Add(CreatePlotDto());
        front.ChildrenItems.Add(CreateNovelDto());
        front.ChildrenItems.Add(CreateMemoDto());
        front.ChildrenItems.Add(CreateClockDto());
        front.ChildrenItems.Add(CreateNotePcDto());
        return front;
    }

    /// <summary>
    /// プロットDTOリストの作成
    /// </summary>
    /// <returns></returns>
    private static StorySeekItemDto CreatePlotDto()
    {
        // Rotated -17 with IsTakeOut false. Its search effect holds three comment lines in list
        // order.
        var plot = new StorySeekItemDto
        { 
            Sprite = StorySeekHotelDeskAtlas.Plot, 
            NameAndDepth = Depth.Plot, 
            Position = new LANNEZO.Core.VFPosition(-46.3f, -77.2f, 0),
            Rotation = -17,
            EvidenceId = EvidenceIdPlot,
            IsTakeOut = false,
            SearchEffectList = new List<ISearchEffect>
            {
                new CommentSearchEffect
                {
                    CommentList =
                    {
                        new CommentDto(StorySeekHotelDeskMessage.Plot1),
                        new CommentDto(StorySeekHotelDeskMessage.Plot2),
                        new CommentDto(StorySeekHotelDeskMessage.Plot3)
                    }
                }
            }
        };
        // Registers 118 for the evidence bar. The novel and memo builders follow the same pattern
        // with 119 and 120.
        EvidenceIdList.Add(plot.EvidenceId);
        return plot;
    }

    /// <summary>
    /// ノベルDTOリストの作成
    /// </summary>
    /// <returns></returns>
    private static StorySeekItemDto CreateNovelDto()
    {
        var novel = new StorySeekItemDto
        { 
            Sprite = StorySeekHotelDeskAtlas.Novel, 
            NameAndDepth = Depth.Novel, 
            Position = new LANNEZO.Core.VFPosition(189, -86, 0),
            EvidenceId = EvidenceIdNovel,
            SearchEffectList = new List<ISearchEffect>
            {
                new CommentSearchEffect
                {
                    CommentList =
                    {
                        new CommentDto(StorySeekHotelDeskMessage.Novel1),
                        new CommentDto(StorySeekHotelDeskMessage.Novel2),
                        new CommentDto(StorySeekHotelDeskMessage.Novel3)
                    }
                }
            },
            IsTakeOut = false
        };
        EvidenceIdList.Add(novel.EvidenceId);
        return novel;
    }

    /// <summary>
    /// メモDTOリストの作成
    /// </summary>
    /// <returns></returns>
    private static StorySeekItemDto CreateMemoDto()
    {
        // The memo carries two comment lines instead of three.
        var memo = new StorySeekItemDto
        { 
            Sprite = StorySeekHotelDeskAtlas.Memo, 
            NameAndDepth = Depth.Memo, 
            Position = new LANNEZO.Core.VFPosition(142, -185, 0),
            EvidenceId = EvidenceIdMemo,
            SearchEffectList = new List<ISearchEffect>
            {
                new CommentSearchEffect
                {
                    CommentList =
                    {
                        new CommentDto(StorySeekHotelDeskMessage.Memo1),
                        new CommentDto(StorySeekHotelDeskMessage.Memo2)
                    }
                }
            },
            IsTakeOut = false
        };
        EvidenceIdList.Add(memo.EvidenceId);
        return memo;
    }

    /// <summary>
    /// 時計DTOリストの作成
    /// </summary>
    /// <returns></returns>
    private static StorySeekItemDto CreateClockDto()
    {
        // No EvidenceId is set and nothing is added to EvidenceIdList, so the clock never appears
        // in the list passed to the evidence bar.
        return new StorySeekItemDto
        { 
            Sprite = StorySeekHotelDeskAtlas.Clock, 
            NameAndDepth = Depth.Clock, 
            Position = new LANNEZO.Core.VFPosition(-167, 60, 0),
            SearchEffectList = new List<ISearchEffect>
            {
                new CommentSearchEffect
                {
                    CommentList =
                    {
                        new CommentDto(StorySeekHotelDeskMessage.Clock)
                    }
                }
            },
            IsTakeOut = false
        };
    }

    /// <summary>
    /// ノートPCDTOリストの作成
    /// </summary>
    /// <returns></returns>
    private static StorySeekItemDto CreateNotePcDto()
    {
        // Like the clock, a comment-only item with a single line, rotated -15 and placed at (26,
        // 74).
        return new StorySeekItemDto
        { 
            Sprite = StorySeekHotelDeskAtlas.NotePc, 
            NameAndDepth = Depth.NotePc, 
            Position = new LANNEZO.Core.VFPosition(26, 74, 0),
            Rotation = -15,
            SearchEffectList = new List<ISearchEffect>
            {
                new CommentSearchEffect
                {
                    CommentList =
                    {
                        new CommentDto(StorySeekHotelDeskMessage.NotePc)
                    }
                }
            },
            IsTakeOut = false
        };
    }
}
