using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

// Job 13: the shop; coins bought through the billing stand-in, which answers unpaid.
public class ShopTests
{
	// A player past the tutorial (reg_step 200) lands on my page; the login bonus popup is left out.
	static GameRun AtMyPage(Action<string> edit = null)
	{
		return new GameRun(dir => {
			string top = Path.Combine(dir, "top_api.php.json");
			File.WriteAllText(top, File.ReadAllText(top).Replace("\"reg_step\": 0", "\"reg_step\": 200"));
			string mypage = Path.Combine(dir, "mypage_api.php.json");
			JsonObject json = JsonNode.Parse(File.ReadAllText(mypage)).AsObject();
			json.Remove("popup_display_list");
			File.WriteAllText(mypage, json.ToJsonString());
			if (edit != null) edit(dir);
		});
	}

	static readonly string[] ToMyPage = { "wait 4", "tap button_popup_policy_agree_small", "wait 1", "tap Background", "wait 1", "tap OKButton", "wait 12", "tap CloseButton", "wait 1" };

	static string[] Then(params string[] commands)
	{
		string[] all = new string[ToMyPage.Length + commands.Length];
		ToMyPage.CopyTo(all, 0);
		commands.CopyTo(all, ToMyPage.Length);
		return all;
	}

	[Fact]
	public void TheCoinShopListsItsItemsAndAnUnpaidPurchaseGivesTheCancelPopup()
	{
		using (GameRun run = AtMyPage())
		{
			string output = run.Play(Then("tap button_header_shop_01", "wait 4", "tree", "tap ButtonCoin", "wait 2", "tap button_age_over20", "wait 4",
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
