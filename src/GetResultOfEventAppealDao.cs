/*
 * Event counterpart of the appeal end DAO. It writes event_story_id into the session's story id
 * and maps the event result, including the ranking and judge card fields, into a
 * GetResultOfEventAppealDto. Both indicator flags are overridden to false.
 */
using System;

public class GetResultOfEventAppealDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<GetResultOfEventAppealDto>
{
    public GetResultOfEventAppealDao(Action<GetResultOfEventAppealDto> callback)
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
            return WebCgi.EventAppealEnd;
        }
    }

    private enum JsonKey
    {
        event_story_id,
        event_mission_flag,
        event_success_type,
        event_chara_image_file_name,
        event_comment_file_name,
        event_receive_motedo,
        event_icon_file_name,
        event_body,
        event_hurdle_clear_flag,
        rank,
        event_fever_item_rate,
        fever_item_time_left,
        get_judge_card_count,
        judge_card_get_popup_image_file_name,
    }

    protected override GetResultOfEventAppealDto GetResult(LANNEZO.Core.VFJsonDictionary result)
    {
        // This writes the same SessionManager.Story.StoryId that GetResultOfAppealDao writes, so
        // whichever response is parsed last decides the stored id.
        SessionManager.Story.StoryId = result.GetInt(JsonKey.event_story_id);
        GetResultOfEventAppealDto dto = new GetResultOfEventAppealDto();
        dto.EventMissionFlagFromWeb = result.GetBool(JsonKey.event_mission_flag);
        dto.EventSuccessTypeFromWeb = result.GetInt(JsonKey.event_success_type);
        dto.EventCharaImageFileNameFromWeb = result.GetString(JsonKey.event_chara_image_file_name);
        dto.EventCommentFileNameFromWeb = result.GetString(JsonKey.event_comment_file_name);
        dto.EventReceivedMotedoFromWeb = result.GetInt(JsonKey.event_receive_motedo);
        dto.EventIconFileNameFromWeb = result.GetString(JsonKey.event_icon_file_name);
        dto.EventRandomCommentBodyFromWeb = result.GetString(JsonKey.event_body);
        dto.EventHurdleClearFlagFromWeb = result.GetBool(JsonKey.event_hurdle_clear_flag);
        // EventRankingFromWeb is read from the plain rank key, not an event_-prefixed one.
        dto.EventRankingFromWeb = result.GetInt(JsonKey.rank);
        dto.GetJudgeCardCount = result.GetInt(JsonKey.get_judge_card_count);
        dto.JudgeCardGetPopupBase = new DlTexture(result.GetString(JsonKey.judge_card_get_popup_image_file_name));
        // The fever rate and time left are fixed to the enum value 1 and zero instead of being
        // read from the response, the same starting values GetEventAppealInfoDao sets.
        dto.ItemFeverRate = (EventAppealTimeHelper.EventFeverRate)1;
        dto.ItemFeverLeftTime = 0;

        return dto;
    }
}
