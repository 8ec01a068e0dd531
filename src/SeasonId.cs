/// <summary>
/// Season of the story. The value is the season_id the server sends and receives; 0 means none.
/// </summary>
public enum SeasonId
{
	NONE = 0,
	LovePart = 1,
	DoubtPart = 2,
	DoubtTwo = 3,
	Event = 4,
	Judge = 5,
}
