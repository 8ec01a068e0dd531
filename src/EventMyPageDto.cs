public class EventMyPageDto
{
}
