using System.IO;
using Xunit;

// Job 18: the judge, entered from the my page's judge button.
public class JudgeTests
{
	[Fact]
	public void JudgeEntryOpensTheJudgeMyPageAndItsVote()
	{
		using (GameRun run = new GameRun(dir => Route.RegStep(dir, 200)))
		{
			string output = run.Play(EventTests.FromMyPage("tap JudgeButton", "wait 5", "tree", "tap VoteButton", "wait 4", "tree"));
			Assert.Contains("Scene: JudgeMyPageScene", output);
			Assert.Contains("VoteLimitLabel label=\"[b]12/31\"", output);
			Assert.Contains("ForecastLimitLabel label=\"[b]20時まで\"", output);
			Assert.Contains("Scene: JudgeVoteScene", output);
			Assert.Contains("MyJudgeCardLabel label=\"[b]5[/b]\"", output);
		}
	}
	[Fact]
	public void ForecastButtonOpensTheForecastWithItsPlansAndChosenCharas()
	{
		using (GameRun run = new GameRun(dir => Route.RegStep(dir, 200)))
		{
			string output = run.Play(EventTests.FromMyPage("tap JudgeButton", "wait 5", "tap ForecastButton", "wait 4", "tree"));
			Assert.Contains("Scene: JudgeForecastScene", output);
			Assert.Contains("AnnouncementLabel label=\"結果発表は12月31日です\"", output);
			Assert.Contains("PlanPlate texture=judge_plan_header_02.png", output);
			Assert.Contains("NamePlate texture=judge_plan_nameplate_02.png", output);
		}
	}

	// A closed judge: the my page's judge button asks for the result display and plays the result effect.
	[Fact]
	public void ClosedJudgePlaysTheResultEffectThenMovesToTheResultMyPage()
	{
		using (GameRun run = new GameRun(dir =>
		{
			Route.RegStep(dir, 200);
			string mypage = Path.Combine(dir, "mypage_api.php.json");
			File.WriteAllText(mypage, File.ReadAllText(mypage).Replace("\"judge_open_flag\": true", "\"judge_open_flag\": false"));
		}))
		{
			string output = run.Play(EventTests.FromMyPage("tap JudgeButton", "wait 6", "tree", "tap NextButton", "wait 4", "tree"));
			Assert.Contains("Scene: JudgeResultEffectScene", output);
			Assert.Contains("CommentLabel label=\"みんなありがとう！\"", output);
			Assert.Contains("CharaImage texture=object_chara_bustup_large_1.png", output);
			Assert.Contains("Scene: JudgeResultMypageScene", output);
			Assert.Contains("NextJudgeStartDate label=\"1月15日 12:00～\"", output);
		}
	}
	[Fact]
	public void MenuRankingOpensTheVoteRanking()
	{
		using (GameRun run = new GameRun(dir => Route.RegStep(dir, 200)))
		{
			string output = run.Play(EventTests.FromMyPage("tap JudgeButton", "wait 5", "tap MenuButton", "wait 2", "tap RankingButton", "wait 4", "tree"));
			Assert.Contains("Scene: VoteRankingScene", output);
			Assert.Contains("UserNameLabel label=\"審査員Aさん\"", output);
			Assert.Contains("PullDownLabel label=\"1位～50位\"", output);
		}
	}
}
