/*
 * Calls the same WebCgi.StoryEpisodeExchange endpoint as StoryEpisodeExchangeDao. The result is a
 * StoryExchangeDto with its own StatusCode type, filled with result code, exchange status, coin
 * count and season id, each 0 when absent.
 */
using LANNEZO.Core;

/// <summary>
/// ストーリー交換データアクセスオブジェクト
/// </summary>
public class StoryExchangeDao : AbstractVFHttpConnectDicDao<StoryExchangeDto>
{
    public StoryExchangeDao(System.Action<StoryExchangeDto> callback) : base(callback)
    {

    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryEpisodeExchange; }
    }

    protected override StoryExchangeDto GetResult(VFJsonDictionary result)
    {
        StoryExchangeDto dto = new StoryExchangeDto();
        dto.Result = result.GetInt( JsonKey.result, 0 );
        // The status integer is cast to StoryExchangeDto.StatusCode, not
        // StoryEpisodeExchangeDto's, and the cast accepts unnamed values.
        dto.Status = (StoryExchangeDto.StatusCode)result.GetInt( JsonKey.exchange_status, 0 );
        dto.CoinCount = result.GetInt( JsonKey.coin_count, 0 );
        dto.ExchangeSeasonId = (SeasonId)result.GetInt( JsonKey.exchange_season_id, 0 );

        return dto;
    }

    private enum JsonKey
    {
        result,
        exchange_status,
        coin_count,
        exchange_season_id,
    }
}
