/*
 * Maps the forecast result reply into a ForecastResultDto. It holds whether the forecast
 * succeeded, the perfect rate and user count, and two lists of chara IDs: the user's picks and the
 * correct answer. Each list walks a JSON object in SortedKeys order and takes one ID from every
 * child, with 0 for a missing ID.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査結果予想結果のDAO
/// </summary>
public class JudgeForecastResultDao : AbstractVFHttpConnectDicDao<ForecastResultDto>
{

    public JudgeForecastResultDao(Action<ForecastResultDto> callback) : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeForecastResult; }
    }

    protected override ForecastResultDto GetResult(VFJsonDictionary result)
    {
        ForecastResultDto resultDto = new ForecastResultDto();

        resultDto.IsSuccess = result.GetBool(JsonKey.forecast_result, false);
        resultDto.PerfectRate = result.GetInt(JsonKey.perfect_get_rate, 0);
        resultDto.PerfectUserCount = result.GetInt(JsonKey.perfect_get_user_count, 0);

        resultDto.UserForecast = new List<int>();

        VFJsonDictionary myResult = result.GetJsonDic(JsonKey.user_forecast);

        foreach (string key in myResult.SortedKeys)
        {
            // The user's picks are read by forecast_m_chara_id, while the correct results below
            // use m_chara_id.
            resultDto.UserForecast.Add(myResult.GetJsonDic(key).GetInt(JsonKey.forecast_m_chara_id, 0));
        }

        resultDto.Result = new List<int>();

        VFJsonDictionary correctResult = result.GetJsonDic(JsonKey.chara_result);

        foreach (string key in correctResult.SortedKeys)
        {
            resultDto.Result.Add(correctResult.GetJsonDic(key).GetInt(JsonKey.m_chara_id, 0));
        }

        return resultDto;
    }

    private enum JsonKey
    {
        // 結果判定
        forecast_result = 0,
        // 予想結果
        user_forecast,
        forecast_m_chara_id,
        // 正解結果
        chara_result,
        m_chara_id,
        perfect_get_user_count,
        perfect_get_rate
    }
}
