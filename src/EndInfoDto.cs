using LANNEZO.Core;

/// <summary>
/// What the end info of a doubt part shows before the epilogue is released: the hurdle popup,
/// the incentive banner, the early clear bonus, the score and the rank hurdles.
/// </summary>
public class EndInfoDto
{
	public int EpisodeId { get; set; }
	public IVFTexture ReleaseHurdlePopupImage { get; set; }
	public int IncentiveCampaignId { get; set; }
	public string UrlScheme { get; set; }
	public IVFTexture IncentiveBanner { get; set; }
	public string BannerLinkUrl { get; set; }
	public int EarlyClearLimit { get; set; }
	public string EarlyClearLimitDate { get; set; }
	public int EarlyClearBonus { get; set; }
	public bool EarlyClearAcquiredFlag { get; set; }
	public bool EarlyClearTermEndFlag { get; set; }
	public int IncentiveBonus { get; set; }
	public int MilumeScore { get; set; }
	public int SRankHurdleMilume { get; set; }
	public int SRankHurdleMotedo { get; set; }
	public int ARankHurdleMilume { get; set; }
	public int ARankHurdleMotedo { get; set; }
	public int BRankHurdleMilume { get; set; }
	public int BRankHurdleMotedo { get; set; }
	public int CRankHurdleMilume { get; set; }
	public int CRankHurdleMotedo { get; set; }
}
