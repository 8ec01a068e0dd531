/*
 * Turns the profile update response into a SettingProfileDto with the birth date parts, the
 * selected job name and the age. A null or empty response yields null instead of a DTO, so callers
 * must check for null.
 */
using UnityEngine;
using System;

using LANNEZO.Core;

/// <summary>
/// プロフィール更新DAO
/// </summary>
public class UpdateProfileDao : AbstractVFHttpConnectDicDao<SettingProfileDto>
{
    private enum JsonKey
    {
        //生年(西暦)
        birth_year,
        //生月
        birth_month,
        //生日
        birth_day,
        //職業
        job,
        ///年齢
        age
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">成功時に呼ばれるコールバックメソッド</param>
    public UpdateProfileDao(Action<SettingProfileDto> callback)
        : base(callback)
    { }

    /// <summary>
    /// Cgi情報
    /// </summary>
    protected override IVFCgi Cgi { get { return WebCgi.JudgeProfileUpdate; } }

    /// <summary>
    /// Web通信後の結果セットから、目的のデータを取得するメソッド
    /// </summary>
    /// <param name="result">Web通信から得られた結果</param>
    /// <returns>取得した値</returns>
    protected override SettingProfileDto GetResult(VFJsonDictionary result)
    {
        if (result == null || result.Count == 0) return null;

        // Birth year, month and day are kept as the strings the server sent, not parsed into
        // numbers.
        SettingProfileDto dto = new SettingProfileDto();
        //生年(西暦)
        dto.BirthYear = result.GetString(JsonKey.birth_year);
        //生月
        dto.BirthMonth = result.GetString(JsonKey.birth_month);
        //生日
        dto.BirthDay = result.GetString(JsonKey.birth_day);

        // Only JobName is filled on the new JobListDto; its other members keep their defaults.
        dto.SelectJob = new JobListDto();
        //職業
        dto.SelectJob.JobName = result.GetString(JsonKey.job);
        ///年齢
        dto.Age = result.GetInt(JsonKey.age);

        return dto;
    }
}
