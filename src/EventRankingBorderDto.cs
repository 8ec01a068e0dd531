using LANNEZO.Core;

/// <summary>
/// One border (rank range) of the event ranking.
/// </summary>
public class EventRankingBorderDto
{
	public int BorderId { get; set; }
	public IVFMessage BorderBody { get; set; }
	public int SortNumber { get; set; }
	public BorderPositionType ScrollPosition { get; set; }
	public bool IsSelectable { get; set; }
}
