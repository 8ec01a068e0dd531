using Xunit;

// Job 18: the judge, entered from the my page's judge button.
public class JudgeTests
{
	[Fact]
	public void JudgeEntryOpensTheJudgeMyPageAndItsVote()
	{
		using (GameRun run = new GameRun(EventTests.PastTutorial))
		{
			string output = run.Play(EventTests.FromMyPage("tap JudgeButton", "wait 5", "tree", "tap VoteButton", "wait 4", "tree"));
			Assert.Contains("Scene: JudgeMyPageScene", output);
			Assert.Contains("VoteLimitLabel label=\"[b]12/31\"", output);
			Assert.Contains("ForecastLimitLabel label=\"[b]20時まで\"", output);
			Assert.Contains("Scene: JudgeVoteScene", output);
			Assert.Contains("MyJudgeCardLabel label=\"[b]5[/b]\"", output);
		}
	}
}
