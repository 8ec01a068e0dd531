using System.Collections.Generic;

/// <summary>
/// The event ranking bonus tab: the event term, when the bonuses are given, and the bonuses.
/// </summary>
public class EventRankingBonusTabDto
{
	public string EventOpenTerm { get; set; }
	public string BonusGiveDate { get; set; }
	public IList<EventRankingBonusDto> BonusList { get; set; }
}
