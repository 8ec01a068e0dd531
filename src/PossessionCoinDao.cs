/*
 * Reads the player's coin balances from WebCgi.PossessionCoin, with both indicator properties
 * overridden to false. GetResult delegates to CreatePossessionCoinDto. That method copies the free
 * and charged counts, plus the most_recent_limit count and date, into a new PossessionCoinDto.
 */
using System;
using LANNEZO.Core;

public class PossessionCoinDao : AbstractVFHttpConnectDicDao<PossessionCoinDto>
{
    public PossessionCoinDao(Action<PossessionCoinDto> callback) : base(callback)
    {
    }
    
    protected override bool IsShowIndicator {
        get { return false; }
    }
    
    protected override bool IsHideIndicator {
        get { return false; }
    }
    
    protected override IVFCgi Cgi {
        get { return WebCgi.PossessionCoin; }
    }
    
    protected override PossessionCoinDto GetResult (VFJsonDictionary result)
    {
        PossessionCoinDto storyScenarioCharacterStandingCG = CreatePossessionCoinDto(result);
        return storyScenarioCharacterStandingCG;
    }
    
    private PossessionCoinDto CreatePossessionCoinDto(VFJsonDictionary json)
    {
        PossessionCoinDto coin = new PossessionCoinDto();
        coin.FreeCoinCount = json.GetInt(JsonKey.free_coin_count);
        // The server's charge_coin_count lands in PayCoinCount, so the key and the property names
        // differ.
        coin.PayCoinCount = json.GetInt(JsonKey.charge_coin_count);
        coin.MostRecentLimitCoinCount = json.GetInt(JsonKey.most_recent_limit_coin_count);
        // The date is kept as the raw string and is not parsed.
        coin.MostRecentLimitCoinDate = json.GetString(JsonKey.most_recent_limit_coin_date);
        return coin;
    }
    private enum JsonKey {
        free_coin_count, 
        charge_coin_count, 
        most_recent_limit_coin_date,
        most_recent_limit_coin_count, 
    }
}
