public class EventRoundRequestDto
{
}
