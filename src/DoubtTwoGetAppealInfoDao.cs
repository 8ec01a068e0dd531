/*
 * Requests the appeal-start data through the base connection class and maps the JSON reply into a
 * DoubtTwoGetAppealInfoDto for the callback given to the constructor. GetResult reads each field
 * by its JsonKey name and passes false, 0 or an empty string as the default.
 */
using System;
using LANNEZO.Core;

public class DoubtTwoGetAppealInfoDao : AbstractVFHttpConnectDicDao<DoubtTwoGetAppealInfoDto>
{
    private enum JsonKey
    {
        mission_flag,
        motedo_hurdle,
        question_type,
        swf_file_name,
        body,
        choice,
    }

    public DoubtTwoGetAppealInfoDao(Action<DoubtTwoGetAppealInfoDto> callback) : base(callback) { }

    protected override bool IsShowIndicator { get { return false; } } // 送信中画像は出さない
    protected override bool IsHideIndicator { get { return false; } } // 受信中画像は出さない

    protected override IVFCgi Cgi { get { return WebCgi.DoubtTwoAppealStart; } }

    protected override DoubtTwoGetAppealInfoDto GetResult(VFJsonDictionary result)
    {
        DoubtTwoGetAppealInfoDto dto = new DoubtTwoGetAppealInfoDto();

        dto.MissionFlagFromWeb = result.GetBool(JsonKey.mission_flag, false);
        dto.MotedoHurdleFromWeb = result.GetInt(JsonKey.motedo_hurdle, 0);
        dto.QuestionTypeFromWeb = result.GetInt(JsonKey.question_type, 0);
        dto.SwfFileNameFromWeb = result.GetString(JsonKey.swf_file_name, string.Empty);
        dto.BodyFromWeb = result.GetString(JsonKey.body, string.Empty);
        // The choice array is stored as the raw JSON array; no per-choice parsing happens here, so
        // whoever reads the DTO must walk its entries.
        dto.ChoicesInfoFromWeb = result.GetJsonArray(JsonKey.choice);

        return dto;
    }
}
