using LANNEZO.Core;

/// <summary>
/// The achievement of a doubt part: rank, scores, pictures and the rank hurdles.
/// </summary>
public class AchievementDto
{
	public AchievementRank Rank { get; set; }
	public IVFTexture RankImage { get; set; }
	/// <summary>
	/// Background decoration; null when the reply names none.
	/// </summary>
	public IVFTexture Decoration { get; set; }
	public IVFTexture DoubtNumberImage { get; set; }
	public string DoubtNumberText { get; set; }
	public IVFTexture EndDetail { get; set; }

	public int DoubtPartScore { get; set; }
	public int EarlyClearBonus { get; set; }
	public int InsentiveBonus { get; set; }
	public int TotalMilume { get; set; }
	public int Mistake { get; set; }

	public int SRankHurdleMilume { get; set; }
	public int SRankHurdleMotedo { get; set; }
	public int ARankHurdleMilume { get; set; }
	public int ARankHurdleMotedo { get; set; }
	public int BRankHurdleMilume { get; set; }
	public int BRankHurdleMotedo { get; set; }
	public int CRankHurdleMilume { get; set; }
	public int CRankHurdleMotedo { get; set; }
}
