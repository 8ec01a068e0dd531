/*
 * Fetches the appeal-end result through the base connection class and turns the JSON reply into a
 * DoubtTwoGetResultOfAppealDto for the callback given to the constructor. Besides filling the DTO,
 * GetResult writes the returned story id into SessionManager.Story, so parsing a reply also
 * changes shared session state.
 */
using System;
using LANNEZO.Core;

public class DoubtTwoGetResultOfAppealDao : AbstractVFHttpConnectDicDao<DoubtTwoGetResultOfAppealDto>
{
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

    public DoubtTwoGetResultOfAppealDao(Action<DoubtTwoGetResultOfAppealDto> callback) : base(callback) { }

    protected override bool IsShowIndicator { get { return false; } } // 送信中画像は出さない
    protected override bool IsHideIndicator { get { return false; } } // 受信中画像は出さない

    protected override IVFCgi Cgi { get { return WebCgi.DoubtTwoAppealEnd; } }

    protected override DoubtTwoGetResultOfAppealDto GetResult(VFJsonDictionary result)
    {
        // This runs before the DTO is built, so every parsed reply overwrites the session story
        // id, with the default 0 passed for a missing story_id.
        SessionManager.Story.StoryId = result.GetInt(JsonKey.story_id, 0);
        DoubtTwoGetResultOfAppealDto dto = new DoubtTwoGetResultOfAppealDto();
        dto.MissionFlagFromWeb = result.GetBool(JsonKey.mission_flag, false);
        dto.SuccessTypeFromWeb = result.GetInt(JsonKey.success_type, 0);
        dto.CharaImageFileNameFromWeb = result.GetString(JsonKey.chara_image_file_name, string.Empty);
        dto.CommentFileNameFromWeb = result.GetString(JsonKey.comment_file_name, string.Empty);
        dto.ReceivedMotedoFromWeb = result.GetInt(JsonKey.receive_motedo, 0);
        dto.IconFileNameFromWeb = result.GetString(JsonKey.icon_file_name, string.Empty);
        // The JSON key body feeds RandomCommentBodyFromWeb, so the key name and the property name
        // differ.
        dto.RandomCommentBodyFromWeb = result.GetString(JsonKey.body, string.Empty);
        dto.HurdleClearFlagFromWeb = result.GetBool(JsonKey.hurdle_clear_flag, false);
        dto.GetJudgeCardCount = result.GetInt(JsonKey.get_judge_card_count, 0);
        // A DlTexture is built even when the file name is empty, so JudgeCardGetPopupBase is
        // always assigned here.
        dto.JudgeCardGetPopupBase = new DlTexture(result.GetString(JsonKey.judge_card_get_popup_image_file_name, string.Empty));

        return dto;
    }
}
