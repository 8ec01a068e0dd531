public class EventRankingBorderDto
{
}
