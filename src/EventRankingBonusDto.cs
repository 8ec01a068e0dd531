using LANNEZO.Core;

/// <summary>
/// One ranking bonus of an event and the rank range that gets it.
/// </summary>
public class EventRankingBonusDto
{
	public IVFMessage Body { get; set; }
	public IVFTexture Icon { get; set; }
	public int RankMin { get; set; }
	public int RankMax { get; set; }
	/// <summary>
	/// True when the bonus is an otoko file; Rarity is set only then.
	/// </summary>
	public bool IsOtokoFile { get; set; }
	public int Rarity { get; set; }
}
