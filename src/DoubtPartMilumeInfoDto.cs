using LANNEZO.Core;

/// <summary>
/// ミス数ごとの獲得マイル情報
/// </summary>
public class DoubtPartMilumeInfoDto
{
    /// <summary>
    /// Ｓランク獲得に必要なミス以下の場合のマイル数
    /// </summary>
    public int SRankHurdleMilume { get; set; }

    /// <summary>
    /// 最小ミスカウント
    /// </summary>
    public int LeastMissCount { get; set; }

    /// <summary>
    /// 最小ミス時の獲得マイル
    /// </summary>
    public int LeastMissReceiveMilume { get; set; }

    /// <summary>
    /// 少ないミス
    /// </summary>
    public int LessMissCount { get; set; }

    /// <summary>
    /// 少ないミス時の獲得マイル
    /// </summary>
    public int LessMissReceiveMilume { get; set; }

    /// <summary>
    /// ほどよいミスカウント
    /// </summary>
    public int MiddleMissCount { get; set; }

    /// <summary>
    /// ほどよいミス時の獲得マイル
    /// </summary>
    public int MiddleMissReceiveMilume { get; set; }

    /// <summary>
    /// もっと頑張ろうミスカウント
    /// </summary>
    public int MoreMissCount { get; set; }

    /// <summary>
    /// もっと頑張ろうミス時の獲得マイル
    /// </summary>
    public int MoreMissReceiveMilume { get; set; }

    /// <summary>
    /// 多いミスカウント
    /// </summary>
    public int MostMissCount { get; set; }

    /// <summary>
    /// 多いミス時の獲得マイル
    /// </summary>
    public int MostMissReceiveMilume { get; set; }
    
    /// <summary>
    /// ランクイメージのファイル名
    /// </summary>
    public IVFTexture RankImageFileName { get; set; }
    
    /// <summary>
    /// アプリ利用インセンティブ値
    /// </summary>
    public int AppliIncentiveBonus { get; set; }
    
    /// <summary>
    /// インセンティブバナー画像名
    /// </summary>
    public string IncentiveBannerImageFileName { get; set; }
    
    /// <summary>
    ///　誘導URL
    /// </summary>
    public string LeadUrl { get; set; }
    
    /// <summary>
    /// TJ広告用インセンティブのキャンペーンID
    /// </summary>
    public int MIncentiveCampaignId { get; set; }
    
    /// <summary>
    /// TJURLSCHEME
    /// </summary>
    public string UrlScheme { get; set; }
}
