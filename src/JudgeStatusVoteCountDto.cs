public class JudgeStatusVoteCountDto
{
}
