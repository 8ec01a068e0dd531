using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

// Job 11: appeal time (question, choice, result).
public class AppealTimeTests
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
	public void AppealTimeAsksTheQuestionAndShowsTheResult()
	{
		using (GameRun run = AtMyPage())
		{
			string output = run.Play(Then("tap AppealTimeButton", "wait 4", "tap button_appealtime_start", "wait 8", "tree",
				"tap button_appealtime_choice_a_slice", "wait 10", "tap AppealTimeImage/Button", "wait 4", "tree"));
			Assert.Contains("Scene: AppealTimeBaseScene", output);
			Assert.Contains("Label label=\"デートに誘うなら？\"", output);
			Assert.Contains("Label label=\"遊園地\"", output);
			Assert.Contains("ResultObjects sprite=object_appealtime_result_success", output);
			Assert.Contains("Label label=\"いいね、行こう！\"", output);
			Assert.Contains("Label label=\"15\"", output);
		}
	}

	[Fact]
	public void AQuestionWithoutThreeChoicesGivesTheFailurePopup()
	{
		using (GameRun run = AtMyPage(dir => {
			string start = Path.Combine(dir, "appeal_time_start_api.php.json");
			JsonObject json = JsonNode.Parse(File.ReadAllText(start)).AsObject();
			json["choice"].AsArray().RemoveAt(2);
			File.WriteAllText(start, json.ToJsonString());
		}))
		{
			string output = run.Play(Then("tap AppealTimeButton", "wait 4", "tree"));
			Assert.Contains("Scene: AppealTimeBaseScene", output);
			Assert.Contains("アピール情報の取得に失敗しました", output);
		}
	}
}
