/*
 * Converts the judge forecast reply into a JudgeForecastDto holding cost and state values, the
 * voting deadline text, the displayed forecast list, the perfect-chara thumbnail and the popup
 * choice list. Each list walks a JSON object's SortedKeys and maps every child through
 * CreateForecastDto or CreatePopupChoiceDto. Those two helpers fill the same DTO type but read
 * different keys. JudgeForecastExecuteDao sends the forecast and returns only its status code.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査結果予想のDAO
/// </summary>
public class JudgeForecastDao : AbstractVFHttpConnectDicDao<JudgeForecastDto>
{

    public JudgeForecastDao(Action<JudgeForecastDto> callback) : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeForecast; }
    }

    protected override JudgeForecastDto GetResult(VFJsonDictionary result)
    {
        JudgeForecastDto forecastInfo = new JudgeForecastDto();
        forecastInfo.ForecastTermEndFlag = result.GetBool(JsonKey.forecast_term_end_flag, false);

        forecastInfo.UseType = result.GetInt(JsonKey.use_type, 0);
        forecastInfo.NeedJudgeCardAmount = result.GetInt(JsonKey.need_judge_card_amount, 0);
        forecastInfo.NeedCoinAmount = result.GetInt(JsonKey.need_coin_amount, 0);

        // The deadline fields stay unset unless forecast_end_date is present, parses and lies in
        // the future. A failed TryParse leaves DateTime.MinValue, which fails the comparison.
        if (!string.IsNullOrEmpty(result.GetString(JsonKey.forecast_end_date, string.Empty)))
        {
            DateTime forecastEndDate = DateTime.MinValue;
            DateTime.TryParse(result.GetString(JsonKey.forecast_end_date, string.Empty), out forecastEndDate);

            if (DateTime.Compare(forecastEndDate, DateTime.Now) > 0)
            {
                // In this custom format [b] is not a specifier and is copied as is, M/d gives
                // month and day without padding, and H is the 24-hour hour. So an 18:00 deadline
                // shows [b]18時まで.
                forecastInfo.ForecastLimitDate = new VFMessage(forecastEndDate.ToString("[b]M/d"));
                forecastInfo.ForecastLimitTime = new VFMessage(forecastEndDate.ToString("[b]H時まで"));
            }
        }

        // forecast_list is a JSON object whose children are added in SortedKeys order, each child
        // becoming one JudgeForecastCharaDto.
        List<JudgeForecastCharaDto> forecastList = new List<JudgeForecastCharaDto>();

        VFJsonDictionary forecastJson = result.GetJsonDic(JsonKey.forecast_list);
        foreach (string key in forecastJson.SortedKeys)
        {
            forecastList.Add(this.CreateForecastDto(forecastJson.GetJsonDic(key)));
        }

        forecastInfo.ForecastList = forecastList;

        // A name that already contains .png anywhere is used unchanged; otherwise .png is
        // appended, so chara01 becomes chara01.png.
        forecastInfo.ForecastPerfectCharaFileThumbnail = new DlTexture(result.GetString(JsonKey.forecast_perfect_chara_file_thumbnail_image_filename, string.Empty).Contains(".png") ? result.GetString(JsonKey.forecast_perfect_chara_file_thumbnail_image_filename, string.Empty) : result.GetString(JsonKey.forecast_perfect_chara_file_thumbnail_image_filename, string.Empty) + ".png");

        forecastInfo.ForecastPerfectCharaFileRarity = result.GetInt(JsonKey.forecast_perfect_chara_file_rarity, 0);

        forecastInfo.ResultAnnouncementDateText = result.GetString(JsonKey.result_announcement_date_text, string.Empty);

        List<JudgeForecastCharaDto> forecastPopupChoiceList = new List<JudgeForecastCharaDto>();

        VFJsonDictionary forecastPopupJson = result.GetJsonDic(JsonKey.popup_choice_list);
        foreach (string key in forecastPopupJson.SortedKeys)
        {
            forecastPopupChoiceList.Add(this.CreatePopupChoiceDto(forecastPopupJson.GetJsonDic(key)));
        }

        forecastInfo.PopupChoiceList = forecastPopupChoiceList;

        forecastInfo.JudgeForecastInfoUrl = result.GetString(JsonKey.judge_forecast_info_url, string.Empty);
        
        return forecastInfo;
    }

    private JudgeForecastCharaDto CreateForecastDto(VFJsonDictionary forecast)
    {
        JudgeForecastCharaDto forecastChara = new JudgeForecastCharaDto();
        forecastChara.PlanPlateFileName = forecast.GetString(JsonKey.image_file_name, string.Empty);
        forecastChara.CharaId = forecast.GetInt(JsonKey.forecast_m_chara_id, 0);
        forecastChara.CharaNameplateFileName = forecast.GetString(JsonKey.forecast_chara_nameplate_file_name, string.Empty);

        return forecastChara;
    }

    /// <summary>
    /// Popup choices read m_chara_id and chara_nameplate_file_name and leave PlanPlateFileName
    /// unset. CreateForecastDto instead reads the forecast_-prefixed keys plus the plate image.
    /// </summary>
    private JudgeForecastCharaDto CreatePopupChoiceDto(VFJsonDictionary forecast)
    {
        JudgeForecastCharaDto forecastChara = new JudgeForecastCharaDto();
        forecastChara.CharaId = forecast.GetInt(JsonKey.m_chara_id, 0);
        forecastChara.CharaNameplateFileName = forecast.GetString(JsonKey.chara_nameplate_file_name, string.Empty);
        return forecastChara;
    }

    private enum JsonKey
    {
        // 予想表示リスト
        forecast_list = 0,
        // 口上用画像
        image_file_name,
        // m_chara_id
        forecast_m_chara_id,
        // ネームプレート
        forecast_chara_nameplate_file_name,
        // ポップアップの予想キャラ
        popup_choice_list,
        // おすすめキャラのキャラID
        m_chara_id,
        // おすすめキャラのネームプレート
        chara_nameplate_file_name,
        // 使用タイプ
        use_type,
        // ジャッジカード必要数
        need_judge_card_amount,
        // コイン必要数
        need_coin_amount,
        // 会心キャラファイルサムネイル
        forecast_perfect_chara_file_thumbnail_image_filename,
        // 会心キャラファイルレアリティ
        forecast_perfect_chara_file_rarity,
        // 投票受付終了日時
        forecast_end_date,
        // 結果発表日時
        result_announcement_date_text,
        // 期間中結果発表フラグ
        forecast_term_end_flag,
        // 予想機能 補足事項
        judge_forecast_info_url
    }
}

/// <summary>
/// Sends the forecast vote request and passes the server's forecast_status integer to the callback.
/// </summary>
public class JudgeForecastExecuteDao : AbstractVFHttpConnectDicDao<int>
{
    public JudgeForecastExecuteDao(Action<int> callback) : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeForecastExecute; }
    }

    protected override int GetResult(VFJsonDictionary result)
    {
        // An empty reply maps to 1, while a reply that lacks forecast_status maps to 0 through the
        // getter default.
        if (result.Count == 0)
        {
            // エラー
            return 1;
        }

        return result.GetInt(JsonKey.forecast_status, 0);
    }

    private enum JsonKey
    {
        // 投票状態
        forecast_status = 0,
    }
}
