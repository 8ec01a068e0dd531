using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

// Job 12: motedo mission, achievement and end select, reached as the story type the server names.
public class MissionTests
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

	static void StoryType(string dir, string type, int hurdle)
	{
		string start = Path.Combine(dir, "select_story_start_api.php.json");
		JsonObject json = JsonNode.Parse(File.ReadAllText(start)).AsObject();
		json["story_type_name"] = type;
		json["hurdle_motedo"] = hurdle;
		File.WriteAllText(start, json.ToJsonString());
	}

	[Fact]
	public void AMissionStoryShowsTheMotedoMissionAndAnAchievementStoryLeadsToEndSelect()
	{
		using (GameRun run = AtMyPage(dir => StoryType(dir, "MotedoMission", 50)))
		{
			string[] toStory = { "tap StartButton", "wait 3", "tap button_saveslot_start", "wait 8", "tree" };
			string mission = run.Play(Then(toStory));
			Assert.Contains("Scene: MotedoMissionScene", mission);
			Assert.Contains("RequiredMotedoScoreLabel label=\"50\"", mission);
			Assert.Contains("DiffMotedoScoreLabel label=\"40\"", mission);

			StoryType(run.ServerData, "Achievement", 0);
			string achievement = run.Play(Then(toStory[0], toStory[1], toStory[2], toStory[3], toStory[4], "tap EndSelectButton", "wait 5", "tree"));
			Assert.Contains("Scene: AchievementScene", achievement);
			Assert.Contains("DoubtPartScore label=\"800\"", achievement);
			Assert.Contains("Scene: EndSelectScene", achievement);
		}
	}

}
