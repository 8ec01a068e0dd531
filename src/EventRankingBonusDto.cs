public class EventRankingBonusDto
{
}
