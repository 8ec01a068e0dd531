using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

// Job 14: help and settings; the BGM switch is kept across a restart.
public class SettingsTests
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
	public void TheBgmSwitchIsKeptAcrossARestart()
	{
		using (GameRun run = AtMyPage())
		{
			string first = run.Play(Then("tap HelpButton", "wait 4", "tree", "tap button_help_bgmse", "wait 2", "tap button_story_setting_invalid_off", "wait 1"));
			Assert.Contains("Scene: HelpAndSettingScene", first);
			Assert.Contains("Button sprite=button_help_transfer", first);

			string second = run.Play(Then("tap HelpButton", "wait 4", "tap button_help_bgmse", "wait 2", "tree"));
			Assert.Contains("SetButton sprite=button_story_setting_valid_off", second);
			Assert.Contains("SetButton sprite=button_story_setting_invalid_on", second);
		}
	}

}
