using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The my page (header, banners, notice bar, login bonus, news, present box).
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

	// The news page's links: a scene link (the shop) reaches its scene.
	[Fact]
	public void NewsSceneLinkReachesTheShop()
	{
		using (GameRun run = Route.AtMyPage())
		{
			Assert.Contains("Scene: ShopScene", run.Play(Route.FromMyPage("tap NewsButton", "wait 3", "link ショップへ", "wait 3")));
		}
	}

	// The promotion story link downloads and plays story 101; back at my page, the server's return_url opens the news again at its size.
	[Fact]
	public void NewsPromotionStoryLinkPlaysTheStoryAndReopensTheNews()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "mypage_api.php.json"), json => json["return_url"] = "/webview/news/index.php")))
		{
			string output = run.Play(Route.FromMyPage("tap NewsButton", "wait 3", "link 特別ストーリーを読む", "wait 6", "tree", "tap StoryWindow", "wait 8", "tree"));
			Assert.Contains("StoryWindow label=\"花子\\n特別編、はじまります。\"", output);
			string back = output.Substring(output.LastIndexOf("Scene: MyPageScene"));
			Assert.Contains("news/index.php?dlap_uid=dTAwMDE&pf=OQ&pj=MA OK", back);
			Assert.Contains("PopupBase texture=bg_news_popup", back);
		}
	}

	// A page that fails to load is loaded again five times, then the failure message is shown.
	[Fact]
	public void FailedNewsPageIsRetriedThenTheFailureMessageIsShown()
	{
		using (GameRun run = Route.AtMyPage(dir => File.Delete(Path.Combine(dir, "webview/news/index.php.html"))))
		{
			string output = run.Play(Route.FromMyPage("tree"));
			Assert.Equal(6, Regex.Matches(output, "news/index.php\\S* 404").Count);
			Assert.Contains("ポップアップの表示に\\n失敗しました", output);
		}
	}
}
