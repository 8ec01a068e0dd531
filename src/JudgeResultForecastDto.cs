public class JudgeResultForecastDto
{
}
