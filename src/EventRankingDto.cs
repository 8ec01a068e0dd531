public class EventRankingDto
{
}
