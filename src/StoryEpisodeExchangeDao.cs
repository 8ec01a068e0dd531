/*
 * Parses the WebCgi.StoryEpisodeExchange response into a StoryEpisodeExchangeDto with result code,
 * exchange status, coin count and season id. Parsing matches StoryEpilogueExchangeDao field for
 * field; only the CGI differs.
 */
using LANNEZO.Core;

/// <summary>
/// ストーリーエピソード交換データアクセスオブジェクト
/// </summary>
public class StoryEpisodeExchangeDao : AbstractVFHttpConnectDicDao<StoryEpisodeExchangeDto>
{
    public StoryEpisodeExchangeDao(System.Action<StoryEpisodeExchangeDto> callback) : base(callback)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryEpisodeExchange; }
    }

    protected override StoryEpisodeExchangeDto GetResult(VFJsonDictionary result)
    {
        StoryEpisodeExchangeDto dto = new StoryEpisodeExchangeDto();
        dto.Result = result.GetInt( JsonKey.result, 0 );
        // Absent keys read as 0, and the casts accept any integer, including values the enums do
        // not name.
        dto.Status = (StoryEpisodeExchangeDto.StatusCode)result.GetInt( JsonKey.exchange_status, 0 );
        dto.CoinCount = result.GetInt( JsonKey.coin_count, 0 );
        dto.ExchangeSeasonId = (SeasonId)result.GetInt( JsonKey.exchange_season_id, 0);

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
