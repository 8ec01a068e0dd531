/// <summary>
/// Achievement rank; the value is the achievement_rank number (and the rank hurdle key) the server sends.
/// </summary>
public enum AchievementRank
{
	S = 1,
	A = 2,
	B = 3,
	C = 4,
}
