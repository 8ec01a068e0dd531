/*
 * Parses the WebCgi.StoryEpilogueExchange response into a StoryEpisodeExchangeDto: result code,
 * exchange status, coin count and season id, each 0 when absent. StoryEpisodeExchangeDao fills the
 * same DTO the same way from a different CGI.
 */
using LANNEZO.Core;

/// <summary>
/// ストーリーエピローグ交換データアクセスオブジェクト
/// </summary>
public class StoryEpilogueExchangeDao : AbstractVFHttpConnectDicDao<StoryEpisodeExchangeDto>
{
    public StoryEpilogueExchangeDao(System.Action<StoryEpisodeExchangeDto> callback) : base(callback)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryEpilogueExchange; }
    }

    protected override StoryEpisodeExchangeDto GetResult(VFJsonDictionary result)
    {
        StoryEpisodeExchangeDto dto = new StoryEpisodeExchangeDto();
        dto.Result = result.GetInt(JsonKey.result, 0);
        // The casts do not validate, so an unlisted integer becomes an unnamed StatusCode or
        // SeasonId value, and a missing key becomes the enum's 0 value.
        dto.Status = (StoryEpisodeExchangeDto.StatusCode)result.GetInt(JsonKey.exchange_status, 0);
        dto.CoinCount = result.GetInt(JsonKey.coin_count, 0);
        dto.ExchangeSeasonId = (SeasonId)result.GetInt(JsonKey.exchange_season_id, 0);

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
