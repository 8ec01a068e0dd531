using LANNEZO.Core;

/// <summary>
/// Motedo result of a doubt part: the player's motedo and the rank hurdles.
/// </summary>
public class EndInfoMotedoDto
{
	public int StoryId { get; set; }
	public int MotedoScore { get; set; }
	public IVFTexture DoubtImage { get; set; }
	public int SRankHurdleMotedo { get; set; }
	public int ARankHurdleMotedo { get; set; }
	public int BRankHurdleMotedo { get; set; }
}
