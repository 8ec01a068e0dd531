using System.IO;
using Xunit;

// The shop (coins bought through the billing stand-in, which answers unpaid; tickets; motedo exchange; bargain), ask using ticket, campaign benefit.
public class ShopTests
{
	[Fact]
	public void TheCoinShopListsItsItemsAndAnUnpaidPurchaseGivesTheCancelPopup()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap button_header_shop_01", "wait 4", "tree", "tap ButtonCoin", "wait 2", "tap button_age_over20", "wait 4",
				"tree", "tap Buy", "wait 4", "tree"));
			Assert.Contains("Scene: ShopScene", output);
			Assert.Contains("CoinNumber label=\"[b]コイン100枚[/b]\"", output);
			Assert.Contains("PriceLabel label=\"120\"", output);
			Assert.Contains("Activity: com.ixderix.purchase.VFPurchaseActivity", output);
			Assert.Contains("購入をキャンセルしました", output);
			Assert.DoesNotContain("アイテムの購入が", output);
		}
	}

	[Fact]
	public void TicketShopListsTicketsThenMotedoIsExchangedAndTheBargainCornerOffersItsApp()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap button_header_shop_01", "wait 4", "tap ButtonTicket", "wait 2", "tap button_age_over20", "wait 3",
				"tree", "tap TabMotedo", "wait 3", "tap Buy", "wait 1", "tap OKButton", "wait 2", "tree", "tap CloseButton", "wait 1",
				"tap TabBargain", "wait 3", "tap Detail", "wait 2", "tap InstallButton", "wait 2", "tree"));
			Assert.Contains("CoinNumber label=\"[b]チケット1枚[/b]\"", output);
			Assert.Contains("Title label=\"[b]交換が完了しました[/b]\"", output);
			Assert.Contains("Label label=\"現在のモテド：15\\n現在のコイン：110\"", output);
			Assert.Contains("CoinNumLabel label=\"[b]110[/b]\"", output);
			Assert.Contains("Subject label=\"[b]アプリを入れてコイン[/b]\"", output);
			Assert.Contains("InsentiveTitle label=\"[b]アプリを入れてコイン\"", output);
			Assert.Contains("WEBサイトを表示しますか？", output);
		}
	}

	// A reward video (Tapjoy, ready once requested) watched to its end is granted and ends in the complete popup.
	[Fact]
	public void ARewardVideoWatchedToItsEndGivesTheCompletePopup()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "incentive_campaign_api.php.json"),
			json => json["incentive_campaign"][0]["m_incentive_conversion_point_id"] = 8)))
		{
			string output = run.Play(Route.FromMyPage("tap button_header_shop_01", "wait 4", "tap ButtonTicket", "wait 2", "tap button_age_over20", "wait 3",
				"tap TabBargain", "wait 3", "tap button_bargain_play", "wait 3", "tree"));
			Assert.Contains("ムービーの再生が\\n完了しました", output);
		}
	}

	// The ticket limit is checked before billing (3 held and 1 bought is over a limit of 3); too few coins for a motedo exchange offers the coin shop,
	// where a coin pack over the monthly payment limit (49900 paid of 50000) can't be tapped.
	[Fact]
	public void TicketLimitRefusesThePurchaseAndCoinShortageLeadsToTheCoinShop()
	{
		using (GameRun run = Route.AtMyPage(dir => {
			Route.Edit(Path.Combine(dir, "ticket_shop_api.php.json"), json => json["ticket_limit"] = 3);
			Route.Edit(Path.Combine(dir, "motedo_shop_api.php.json"), json => json["motedo_item_list"]["1"]["coin_number"] = 500);
			Route.Edit(Path.Combine(dir, "coin_shop_api.php.json"), json => json["total_payment_in_month"] = 49900);
		}))
		{
			string output = run.Play(Route.FromMyPage("tap button_header_shop_01", "wait 4", "tap ButtonTicket", "wait 2", "tap button_age_over20", "wait 3",
				"tap TicketExchange", "wait 1", "tree", "tap OKButton", "wait 1", "tap TabMotedo", "wait 3", "tap Buy", "wait 1", "tree",
				"tap OKButton", "wait 3", "tree", "tap Buy", "wait 3"));
			Assert.Contains("チケットの所持上限数を超えるため\\n購入できません", output);
			Assert.DoesNotContain("VFPurchaseActivity", output);
			Assert.Contains("Title label=\"[b]コインが足りません[/b]\"", output);
			Assert.Contains("Label label=\"必要なコイン：500\\n現在のコイン：120\"", output);
			Assert.Contains("CoinNumber label=\"[b]コイン100枚[/b]\"", output);
		}
	}

	// A story end that needs a ticket asks for it; using it shows the campaign benefit, then the next story (my page) plays.
	[Fact]
	public void StoryEndAsksUsingATicketAndTheCampaignBenefitShowsBeforeTheNextStory()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "story_end_api.php.json"), json => json["ticket_need_flag"] = true)))
		{
			string output = run.Play(Route.FromMyPage("tap StartButton", "wait 3", "tap button_saveslot_start", "wait 6", "tap StoryWindow", "wait 1",
				"tap OptionButton", "wait 1", "tap FastForwardButton", "wait 5", "tree", "tap YesButton", "wait 3", "tree", "tap CloseButton", "wait 3"));
			Assert.Contains("Scene: AskUsingTicketScene", output);
			Assert.Contains("NextChapterNameLabel label=\"第1話 おわり\"", output);
			Assert.Contains("Scene: CampaignBenefitGetScene", output);
			Assert.Contains("Label label=\"キャンペーン特典\\nコイン1枚プレゼント\"", output);
			Assert.EndsWith("Scene: MyPageScene", output.Substring(0, output.LastIndexOf("Scene: ") + "Scene: MyPageScene".Length));
		}
	}
}
