using Xunit;

// Job 15: the otoko zukan (catalog and ranking).
public class OtokoZukanTests
{
	[Fact]
	public void TheZukanShowsItsLevelAndTheRankingTab()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap EventOtokozukanButton", "wait 4", "tree", "tap storymap_end_explain_close_button", "wait 2",
				"tap OffZukanRankingTab", "wait 3", "tree"));
			Assert.Contains("Scene: OtokoZukanScene", output);
			Assert.Contains("Body texture=bg_whats_otoko_onna_zukan.png", output);
			Assert.Contains("ZukanLevelLabel label=\"1\"", output);
			Assert.Contains("UserNameLabel label=\"佐藤さん\"", output);
			Assert.Contains("ランキング更新時間", output);
		}
	}

}
