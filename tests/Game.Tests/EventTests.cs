using System.Linq;
using Xunit;

// Job 16: the event, entered from the my page's event button.
public class EventTests
{
	// From the first start to the my page (after the policy, the start tap and the first download), then the given commands.
	internal static string[] FromMyPage(params string[] commands)
	{
		string[] toMyPage = { "wait 3", "tap button_popup_policy_agree_small", "wait 1", "tap Background", "wait 1", "tap OKButton", "wait 8" };
		return toMyPage.Concat(commands).ToArray();
	}

	[Fact]
	public void EventEntryOpensTheEventMyPageAndItsStartTheRoundRequest()
	{
		using (GameRun run = new GameRun(dir => Route.RegStep(dir, 200)))
		{
			string output = run.Play(FromMyPage("tap EventMyPageButton", "wait 5", "tree", "tap StartButton", "wait 4", "tree"));
			Assert.Contains("Scene: EventMyPageScene", output);
			Assert.Contains("イベント開催中：恋の探偵ラウンド", output);
			Assert.Contains("Scene: EventRoundRequestScene", output);
			Assert.Contains("第1ラウンド 出会い", output);
		}
	}
	[Fact]
	public void RankingButtonShowsTheRankingAndItsBonusTab()
	{
		using (GameRun run = new GameRun(dir => Route.RegStep(dir, 200)))
		{
			string output = run.Play(FromMyPage("tap EventMyPageButton", "wait 5", "tap Ranking", "wait 4", "tree", "tap RankingBonusTabOff", "wait 3", "tree"));
			Assert.Contains("Scene: EventRankingScene", output);
			Assert.Contains("UserNameLabel label=\"ライバルさん\"", output);
			Assert.Contains("PullDownLabel label=\"1位～100位\"", output);
			Assert.Contains("BonusGiveDateLabel label=\"特典付与日時：12/21 12:00\"", output);
			Assert.Contains("BodyLabel label=\"限定男ファイル\"", output);
		}
	}
}
