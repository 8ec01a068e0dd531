using Xunit;

// Job 4: the my page (header, banners, notice bar, login bonus, news, present box).
public class MyPageTests
{
	[Fact]
	public void MyPageShowsServerValuesLoginBonusNewsAndReceivesThePresents()
	{
		using (GameRun run = new GameRun(dir => Route.RegStep(dir, 999)))
		{
			string output = run.Play("wait 4", "tap button_popup_policy_agree_small", "wait 1", "tap CloseButton", "wait 1", "tap Background", "wait 1",
				"tap OKButton", "wait 14", "tree", "tap OKButton", "wait 2", "tap CloseButton", "wait 1",
				"tap PresentBoxButton", "wait 2", "tap WholeReceiveButton", "wait 2", "tree");
			Assert.Contains("Scene: MyPageScene", output);
			Assert.Contains("CoinNumLabel label=\"[b]120[/b]\"", output);
			Assert.Contains("NoticeLabel0 label=\"お知らせ：メンテナンスは終了しました\"", output);
			Assert.Contains("Banner0 texture=banner_flick_01.png", output);
			Assert.Contains("PresentBoxBadgeLabel label=\"2\"", output);
			Assert.Contains("ログインボーナス 1日目：コイン10枚", output);
			Assert.Contains("/webview/news/index.php", output);
			Assert.Contains("ItemText label=\"チケット1枚\"", output);
			Assert.Contains("受け取りが完了しました", output);
			Assert.Contains("CoinNumLabel label=\"[b]130[/b]\"", output);
		}
	}
}
