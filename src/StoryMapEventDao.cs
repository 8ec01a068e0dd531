/*
 * Builds the event tab of the story map: GetTabData reads the three item counts at the top of the
 * response, then turns each event_list entry, in SortedKeys order, into a StoryMapEventDto through
 * CreateStoryMapEventDto.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// イベントパートの情報を取得する
public class StoryMapEventDao : AbstractStoryMapDao<StoryMapEventTabDto>
{
    private enum JsonKey
    {
        event_list,
        m_event_id,
        is_open_flag,
        thumbnail_file_name,
        timer_stop_item_count,
        fifty_fifty_item_count,
        tenfold_fever_item_count,
        can_entry_event,
        event_entry_condition_doubt_number,
        user_clear_doubt_number,
        event_entry_condition_season_id,
        user_clear_season_id
    }

    public StoryMapEventDao(Action<StoryMapDto<StoryMapEventTabDto>> callback) : base(callback)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryMapEvent; }
    }

    protected override StoryMapEventTabDto GetTabData(VFJsonDictionary result)
    {
        StoryMapEventTabDto dto = new StoryMapEventTabDto();
        // Item counts come from the top level of the response, not from inside each event.
        dto.TimerStopItemCount = result.GetInt(JsonKey.timer_stop_item_count, 0);
        dto.FiftyFiftyItemCount = result.GetInt(JsonKey.fifty_fifty_item_count, 0);
        dto.TenFoldFeverItemCount = result.GetInt(JsonKey.tenfold_fever_item_count, 0);

        IList<StoryMapEventDto> eventDtos = new List<StoryMapEventDto>();
        VFJsonDictionary episodes = result.GetJsonDic(JsonKey.event_list);
        foreach (string key in episodes.SortedKeys)
        {
            eventDtos.Add(CreateStoryMapEventDto(episodes.GetJsonDic(key)));
        }

        dto.EventList = eventDtos;

        return dto;
    }

    /// <summary>
    /// Each event gets its own EventRejectPopupDto pairing the entry condition with the user's
    /// progress, both as a doubt count and as a season; can_entry_event is stored separately as
    /// IsReachingEventCondition and is not derived from those numbers here.
    /// </summary>
    private StoryMapEventDto CreateStoryMapEventDto(VFJsonDictionary json)
    {
        StoryMapEventDto dto = new StoryMapEventDto();
        dto.EventId = json.GetInt(JsonKey.m_event_id, 0);
        dto.IsOpen = json.GetBool(JsonKey.is_open_flag, false);
        dto.ThumbNailFileName = json.GetString(JsonKey.thumbnail_file_name, string.Empty);
        dto.IsReachingEventCondition = json.GetBool(JsonKey.can_entry_event, false);
        dto.EventRejectPopupDto = new EventRejectPopupDto();
        dto.EventRejectPopupDto.EventCondition = json.GetInt(JsonKey.event_entry_condition_doubt_number, 0);
        dto.EventRejectPopupDto.UserReaching = json.GetInt(JsonKey.user_clear_doubt_number, 0);
        // Season values are plain integer casts, so an absent field becomes 0 whether or not
        // SeasonId defines 0.
        dto.EventRejectPopupDto.EventConditionSeasonId = (SeasonId)json.GetInt(JsonKey.event_entry_condition_season_id, 0);
        dto.EventRejectPopupDto.UserReachingSeasonId = (SeasonId)json.GetInt(JsonKey.user_clear_season_id, 0);
        
        return dto;
    }
}
