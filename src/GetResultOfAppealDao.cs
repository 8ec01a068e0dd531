/*
 * Handles the appeal end response. It first stores the returned story id in the session, then
 * copies the result fields into a GetResultOfAppealDto. Both indicator flags are overridden to
 * false.
 */
using System;

public class GetResultOfAppealDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<GetResultOfAppealDto>
{
    public GetResultOfAppealDao(Action<GetResultOfAppealDto> callback)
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
            return WebCgi.AppealEnd;
        }
    }

    private enum JsonKey
    {
        story_id,
        mission_flag,
        success_type,
        chara_image_file_name,
        comment_file_name,
        receive_motedo,
        icon_file_name,
        body,
        hurdle_clear_flag,
        get_judge_card_count,
        judge_card_get_popup_image_file_name,
    }

    protected override GetResultOfAppealDto GetResult(LANNEZO.Core.VFJsonDictionary result)
    {
        // The session story id is written before the DTO is built, so parsing updates it as a side
        // effect, even if nothing ever reads the returned DTO.
        SessionManager.Story.StoryId = result.GetInt(JsonKey.story_id);
        GetResultOfAppealDto dto = new GetResultOfAppealDto();
        dto.MissionFlagFromWeb = result.GetBool(JsonKey.mission_flag);
        dto.SuccessTypeFromWeb = result.GetInt(JsonKey.success_type);
        dto.CharaImageFileNameFromWeb = result.GetString(JsonKey.chara_image_file_name);
        dto.CommentFileNameFromWeb = result.GetString(JsonKey.comment_file_name);
        dto.ReceivedMotedoFromWeb = result.GetInt(JsonKey.receive_motedo);
        dto.IconFileNameFromWeb = result.GetString(JsonKey.icon_file_name);
        dto.RandomCommentBodyFromWeb = result.GetString(JsonKey.body);
        dto.HurdleClearFlagFromWeb = result.GetBool(JsonKey.hurdle_clear_flag);
        dto.GetJudgeCardCount = result.GetInt(JsonKey.get_judge_card_count);
        // A DlTexture for the popup image is created on every result, whatever the judge card
        // count is.
        dto.JudgeCardGetPopupBase = new DlTexture(result.GetString(JsonKey.judge_card_get_popup_image_file_name));

        return dto;
    }
}
