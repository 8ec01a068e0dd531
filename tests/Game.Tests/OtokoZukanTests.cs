using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

// Job 15: the otoko zukan (catalog and ranking).
public class OtokoZukanTests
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
	public void TheZukanShowsItsLevelAndTheRankingTab()
	{
		using (GameRun run = AtMyPage())
		{
			string output = run.Play(Then("tap EventOtokozukanButton", "wait 4", "tree", "tap storymap_end_explain_close_button", "wait 2",
				"tap OffZukanRankingTab", "wait 3", "tree"));
			Assert.Contains("Scene: OtokoZukanScene", output);
			Assert.Contains("Body texture=bg_whats_otoko_onna_zukan.png", output);
			Assert.Contains("ZukanLevelLabel label=\"1\"", output);
			Assert.Contains("UserNameLabel label=\"佐藤さん\"", output);
			Assert.Contains("ランキング更新時間", output);
		}
	}

}
