/*
 * Builds a GetEventAppealInfoDto from the event appeal start response. Plain fields are copied, a
 * tutorial flag is derived from the registration step, the item fever settings get fixed starting
 * values, and the item_id_list dictionary is expanded into EventAppealTimeItemDto entries. Both
 * indicator flags are overridden to false.
 */
using System;
using System.Collections.Generic;

public class GetEventAppealInfoDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<GetEventAppealInfoDto>
{
    public GetEventAppealInfoDao(Action<GetEventAppealInfoDto> callback)
        : base(callback, null)
    { }

    protected override bool IsShowIndicator
    {
        get
        {
            return false;
        }
    }

    protected override bool IsHideIndicator
    {
        get
        {
            return false;
        }
    }

    protected override LANNEZO.Core.IVFCgi Cgi
    {
        get
        {
            return WebCgi.EventAppealStart;
        }
    }

    private enum JsonKey
    {
        event_mission_flag,
        event_motedo_hurdle,
        event_question_type,
        event_swf_file_name,
        event_body,
        event_choice,
        item_id_list,
        m_event_appeal_time_item_id,
        count,
        event_genre_image_file_name,
        event_fever_item_rate,
        fever_item_time_left,
        event_reg_step,
        bg_image_file_name,
        entry_fever_rate,
        entry_fever_limit_comment,
        entry_fever_flag,
    }

    protected override GetEventAppealInfoDto GetResult(LANNEZO.Core.VFJsonDictionary result)
    {
        GetEventAppealInfoDto dto = new GetEventAppealInfoDto();
        dto.EventMissionFlagFromWeb = result.GetBool(JsonKey.event_mission_flag);
        dto.EventMotedoHurdleFromWeb = result.GetInt(JsonKey.event_motedo_hurdle);
        dto.EventQuestionTypeFromWeb = result.GetInt(JsonKey.event_question_type);
        dto.EventSwfFileNameFromWeb = result.GetString(JsonKey.event_swf_file_name);
        dto.EventBodyFromWeb = result.GetString(JsonKey.event_body);
        dto.EventChoicesInfoFromWeb = result.GetJsonArray(JsonKey.event_choice);
        dto.EventGenreFileNameFromWeb = result.GetString(JsonKey.event_genre_image_file_name);
        // True only while event_reg_step is below 10: a step of 9 gives true, and 10 or more gives
        // false.
        dto.TutorialFlagFromWeb = result.GetInt(JsonKey.event_reg_step) < 10;
        dto.TopBackGroundFileName = result.GetString(JsonKey.bg_image_file_name);

        // The item fever rate and time left are not read from the response here; every result
        // starts with the enum value 1 and a time left of zero.
        dto.ItemFeverRate = (EventAppealTimeHelper.EventFeverRate)1;
        dto.ItemFeverLeftTime = 0;

        // アイテム取得関係の情報
        {
            LANNEZO.Core.VFJsonDictionary itemIdListDic = result.GetJsonDic(JsonKey.item_id_list);
            List<EventAppealTimeItemDto> tmp = new List<EventAppealTimeItemDto>();
            // A missing item list still yields an empty list, never null. Items follow SortedKeys
            // order, and each entry must be a dictionary, because itemIdDic is used with no null
            // check.
            if (itemIdListDic != null)
            {
                foreach (string key in itemIdListDic.SortedKeys)
                {
                    EventAppealTimeItemDto item = new EventAppealTimeItemDto();
                    LANNEZO.Core.VFJsonDictionary itemIdDic = itemIdListDic.GetJsonDic(key);
                    item.Id = itemIdDic.GetInt(JsonKey.m_event_appeal_time_item_id);
                    item.Count = itemIdDic.GetInt(JsonKey.count);
                    tmp.Add(item);
                }
            }
            dto.EventItemsInfoFromWeb = tmp;
        }

        dto.IsEventEntryFever = result.GetBool(JsonKey.entry_fever_flag);
        dto.EventEntryFeverRate = result.GetString(JsonKey.entry_fever_rate);
        dto.EventEntryFeverLimitComment = result.GetString(JsonKey.entry_fever_limit_comment);
        return dto;
    }
}
