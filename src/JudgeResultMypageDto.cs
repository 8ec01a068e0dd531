public class JudgeResultMypageDto
{
}
