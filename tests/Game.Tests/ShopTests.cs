using Xunit;

// Job 13: the shop; coins bought through the billing stand-in, which answers unpaid.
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

}
