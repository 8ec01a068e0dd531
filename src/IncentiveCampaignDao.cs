/*
 * Reads the incentive_campaign array from the response and turns each dictionary element into an
 * IncentiveCampaignDto through CreateIncentiveList, keeping array order.
 */
using System;
using System.Collections.Generic;

public class IncentiveCampaignDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<IList<IncentiveCampaignDto>>
{
    public IncentiveCampaignDao(Action<IList<IncentiveCampaignDto>> callback)
        : base(callback, null)
    { }

    protected override LANNEZO.Core.IVFCgi Cgi
    {
        get
        {
            return WebCgi.IncentiveCampaign;
        }
    }

    private enum JsonKey
    {
        incentive_campaign,
        m_incentive_campaign_id,
        m_incentive_conversion_point_id,
        m_incentive_contents_id,
        contents_id,
        subject,
        body,
        icon_file_name,
        coin_count,
        ticket_count,
        store_url,
        url_scheme,
        movie_file_name,
        completed_flag,
        detail_title,
        detail_file_name,
        campaign_type,
    }

    protected override IList<IncentiveCampaignDto> GetResult(LANNEZO.Core.VFJsonDictionary result)
    {
        List<IncentiveCampaignDto> appliListDto = new List<IncentiveCampaignDto>();
        LANNEZO.Core.VFJsonArray appliListJson = result.GetJsonArray(JsonKey.incentive_campaign);
        // If the array is missing, the result is an empty list, not null. Elements that are not
        // dictionaries are skipped, so the list can be shorter than the array.
        if (appliListJson != null)
        {
            for (int i = 0, iend = appliListJson.Count; i < iend; ++i)
            {
                LANNEZO.Core.VFJsonDictionary json = appliListJson.GetJsonDic(i);
                if (json == null)
                {
                    continue;
                }
                appliListDto.Add(CreateIncentiveList(json));
            }
        }
        return appliListDto;
    }

    /**
     * <summary>
     * インセンティブキャンペーン一覧部分のDTOを作成。
     * </summary>
     */
    private IncentiveCampaignDto CreateIncentiveList(LANNEZO.Core.VFJsonDictionary json)
    {
        // Copies one campaign entry field by field. Some DTO names differ from their keys:
        // completed_flag goes to IncentiveFlag, coin_count to CoinNumber, ticket_count to
        // TicktCount and url_scheme to AppScheme.
        IncentiveCampaignDto dto = new IncentiveCampaignDto();
        dto.IncentiveCampaignId = json.GetInt(JsonKey.m_incentive_campaign_id);
        dto.IncentiveConversionPointId = json.GetInt(JsonKey.m_incentive_conversion_point_id);
        dto.IncentiveContentsId = json.GetInt(JsonKey.m_incentive_contents_id);
        dto.ContentsId = json.GetInt(JsonKey.contents_id);
        dto.IncentiveFlag = json.GetBool(JsonKey.completed_flag);
        dto.CoinNumber = json.GetInt(JsonKey.coin_count);
        dto.TicktCount = json.GetInt(JsonKey.ticket_count);
        dto.Subject = json.GetString(JsonKey.subject);
        dto.Body = json.GetString(JsonKey.body);
        dto.StoreUrl = json.GetString(JsonKey.store_url);
        dto.AppScheme = json.GetString(JsonKey.url_scheme);
        dto.MovieName = json.GetString(JsonKey.movie_file_name);
        dto.IconFileName = json.GetString(JsonKey.icon_file_name);
        dto.AppliDetailTitle = json.GetString(JsonKey.detail_title);
        dto.AppliDetailFileName = json.GetString(JsonKey.detail_file_name);
        dto.CampaignType = json.GetInt(JsonKey.campaign_type);
        return dto;
    }
}
