/*
 * Maps the appeal start response onto a GetAppealInfoDto by copying six fields one to one, and
 * overrides both indicator flags to false.
 */
using System;

public class GetAppealInfoDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<GetAppealInfoDto>
{
    public GetAppealInfoDao(Action<GetAppealInfoDto> callback)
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
            return WebCgi.AppealStart;
        }
    }

    private enum JsonKey
    {
        mission_flag,
        motedo_hurdle,
        question_type,
        swf_file_name,
        body,
        choice,
    }

    protected override GetAppealInfoDto GetResult(LANNEZO.Core.VFJsonDictionary result)
    {
        GetAppealInfoDto dto = new GetAppealInfoDto();
        dto.MissionFlagFromWeb = result.GetBool(JsonKey.mission_flag);
        dto.MotedoHurdleFromWeb = result.GetInt(JsonKey.motedo_hurdle);
        dto.QuestionTypeFromWeb = result.GetInt(JsonKey.question_type);
        dto.SwfFileNameFromWeb = result.GetString(JsonKey.swf_file_name);
        dto.BodyFromWeb = result.GetString(JsonKey.body);
        // The choices are kept as the raw JSON array, so whoever reads ChoicesInfoFromWeb has to
        // parse the entries.
        dto.ChoicesInfoFromWeb = result.GetJsonArray(JsonKey.choice);
        return dto;
    }
}
