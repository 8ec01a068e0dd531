/*
 * Holds the event tab data: counts of three item kinds and the event list that drives the
 * thumbnail grid.
 */
using System.Collections.Generic;

/// <summary>
/// StoryMapのイベント情報のModel.
/// </summary>
public class StoryMapEventTabDto
{
    public StoryMapEventTabDto()
    {
    }

    public int TimerStopItemCount { get; set; }

    public int FiftyFiftyItemCount { get; set; }

    public int TenFoldFeverItemCount { get; set; }

    public IList<StoryMapEventDto> EventList { get; set; }
}
