using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// The event ranking tab: the player's rank and motedo, the borders and the ranked users.
/// </summary>
public class EventRankingDto
{
	public int Rank { get; set; }
	public int EventMotedo { get; set; }
	public IVFMessage UpdateDate { get; set; }
	public IVFMessage AnnounceDate { get; set; }
	public bool IsCalculating { get; set; }
	public bool IsWithinBonusRange { get; set; }
	/// <summary>
	/// False when the player has set no my file; MyFile is then the default picture.
	/// </summary>
	public bool IsMyFileSet { get; set; }
	public IVFTexture MyFile { get; set; }
	public IList<EventRankingBorderDto> BorderList { get; set; }
	public IList<EventRankingUserDto> UserRankList { get; set; }
	/// <summary>
	/// BorderId of the border shown first.
	/// </summary>
	public int DisplayBorderId { get; set; }
}
