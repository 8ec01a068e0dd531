/*
 * Requests the end-info data and stores it in SessionManager.Story. GetResult builds an EndInfoDto
 * from the response, sets the first-play flag and the episode id, and reports true. Keys missing
 * from the response fall back to 0, an empty string or false.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// WebGUIより、リリースフックパラメータ取得
/// </summary>
public class DoubtPartEndInfoDao : AbstractVFHttpConnectDicDao<bool>
{
    /// <summary>
    /// KeyValue
    /// </summary>
    private enum JsonKey
    {
        first_play_flag = 0,
        episode_id = 1,
        release_hurdle_image_file_name = 2,
        m_incentive_campaign_id = 3,
        url_scheme = 4,
        incentive_banner_image_file_name = 5,
        lead_url = 6,
        early_clear_limit = 7,
        early_clear_limit_date = 8,
        early_clear_bonus = 9,
        appli_incentive_bonus = 10,
        milume_score = 11,
        s_rank_hurdle_milume = 12,
        s_rank_hurdle_motedo = 13,
        a_rank_hurdle_milume = 14,
        a_rank_hurdle_motedo = 15,
        b_rank_hurdle_milume = 16,
        b_rank_hurdle_motedo = 17,
        c_rank_hurdle_milume = 18,
        c_rank_hurdle_motedo = 19,
        early_clear_acquired_flag = 20,
        early_clear_term_end_flag = 21,
    }

    public DoubtPartEndInfoDao(Action<bool> callback)
        : base(callback, null)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.EndInfo; }
    }

    /// <summary>
    /// The dto is stored in the session before the episode id is written, so the id goes into that
    /// same stored object. Reversing these steps would write to whatever object the session held
    /// before.
    /// </summary>
    protected override bool GetResult(VFJsonDictionary result)
    {
        //エピローグのリリースフックに必要な情報生成
        SessionManager.Story.ReleaseEpilogueHurdle = CreateReleaseHurdleDto(result);          
            
        //初回プレイフラグ取得
        SessionManager.Story.IsFirstPlay = result.GetBool(JsonKey.first_play_flag, false);
    
        //エピソードIDの取得
        SessionManager.Story.ReleaseEpilogueHurdle.EpisodeId = result.GetInt(JsonKey.episode_id, 0);

        // No branch returns false, so the callback receives true whenever parsing completes.
        return true;
    }
    
    /// <summary>
    /// エピローグリリースフック作成
    /// </summary>
    /// <param name="result">Result.</param>
    protected EndInfoDto CreateReleaseHurdleDto(VFJsonDictionary result)
    {
        // Each field is read on its own with its own default, so a partial response still yields a
        // complete dto.
        EndInfoDto dto = new EndInfoDto();
        dto.ReleaseHurdlePopupImage = new DlTexture(result.GetString(JsonKey.release_hurdle_image_file_name, string.Empty));
        dto.IncentiveCampaignId = result.GetInt(JsonKey.m_incentive_campaign_id, 0);
        dto.UrlScheme = result.GetString(JsonKey.url_scheme, string.Empty);
        // Unlike the hurdle popup's DlTexture, the banner is a VFTexture placed in the persistent
        // download directory and fetched from the incentive source server.
        dto.IncentiveBanner = new VFTexture(result.GetString(JsonKey.incentive_banner_image_file_name, string.Empty), VFDownloadDirectory.Persistent, SrcServer.Incentive);
        dto.BannerLinkUrl = result.GetString(JsonKey.lead_url, string.Empty);     
        dto.EarlyClearLimit = result.GetInt(JsonKey.early_clear_limit, 0);     
        dto.EarlyClearLimitDate = result.GetString(JsonKey.early_clear_limit_date, string.Empty);     
        dto.EarlyClearBonus = result.GetInt(JsonKey.early_clear_bonus, 0);     
        dto.IncentiveBonus = result.GetInt(JsonKey.appli_incentive_bonus, 0);   
        dto.MilumeScore = result.GetInt(JsonKey.milume_score, 0);   
        // Rank hurdles come in S, A, B and C pairs, with one milume value and one motedo value per
        // rank.
        dto.SRankHurdleMilume = result.GetInt(JsonKey.s_rank_hurdle_milume, 0);   
        dto.SRankHurdleMotedo = result.GetInt(JsonKey.s_rank_hurdle_motedo, 0);   
        dto.ARankHurdleMilume = result.GetInt(JsonKey.a_rank_hurdle_milume, 0);   
        dto.ARankHurdleMotedo = result.GetInt(JsonKey.a_rank_hurdle_motedo, 0);   
        dto.BRankHurdleMilume = result.GetInt(JsonKey.b_rank_hurdle_milume, 0);   
        dto.BRankHurdleMotedo = result.GetInt(JsonKey.b_rank_hurdle_motedo, 0);   
        dto.CRankHurdleMilume = result.GetInt(JsonKey.c_rank_hurdle_milume, 0);   
        dto.CRankHurdleMotedo = result.GetInt(JsonKey.c_rank_hurdle_motedo, 0);   
        dto.EarlyClearAcquiredFlag = result.GetBool(JsonKey.early_clear_acquired_flag, false);   
        dto.EarlyClearTermEndFlag = result.GetBool(JsonKey.early_clear_term_end_flag, false); 

        return dto;
    }
    
}
