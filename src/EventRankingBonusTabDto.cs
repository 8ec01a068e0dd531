public class EventRankingBonusTabDto
{
}
