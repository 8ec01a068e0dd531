/*
 * Sends an end-set coin purchase to the StoryMapDoubtEndSetPurchase endpoint and reads the reply
 * into a StoryEpisodeExchangeDto; the base class gets a null error delegate, and each field falls
 * back to 0 before the status and season are cast to their enums.
 */
using System;
using LANNEZO.Core;

/// エンドセットをコインで購入する
public class StoryMapDoubtEndSetPurchaseDao : AbstractVFHttpConnectDicDao<StoryEpisodeExchangeDto>
{
    private enum JsonKey
    {
        result,
        exchange_status,
        coin_count,
        exchange_season_id
    }
    
    public StoryMapDoubtEndSetPurchaseDao(Action<StoryEpisodeExchangeDto> callback) : base(callback, null)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryMapDoubtEndSetPurchase; }
    }

    protected override StoryEpisodeExchangeDto GetResult(VFJsonDictionary result)
    {
        var dto = new StoryEpisodeExchangeDto();
        dto.Result = result.GetInt(JsonKey.result, 0);
        dto.Status = (StoryEpisodeExchangeDto.StatusCode)result.GetInt(JsonKey.exchange_status, 0);
        dto.CoinCount = result.GetInt(JsonKey.coin_count, 0);
        dto.ExchangeSeasonId = (SeasonId)result.GetInt(JsonKey.exchange_season_id, 0);
        return dto;
    }
}
