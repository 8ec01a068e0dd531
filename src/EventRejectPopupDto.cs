/// <summary>
/// Holds the two values and seasons that the reject popup displays.
/// </summary>
public class EventRejectPopupDto
{
    public int UserReaching { get; set; }

    public SeasonId UserReachingSeasonId { get; set; }

    public int EventCondition { get; set; }

    public SeasonId EventConditionSeasonId { get; set; }

}
