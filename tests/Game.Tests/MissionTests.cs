/*
 * Drives story starts whose server replies are rewritten for each test, and checks the scenes that
 * each reply's story type or extra block brings in. StoryType edits the story start reply's type
 * and motedo hurdle. The mission test calls it once before the run, then again on run.ServerData
 * between two plays, so the second play reads the new hurdle. Output is cut at scene markers with
 * Substring, so each assertion only sees what came after a given scene.
 */
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

// Motedo mission, achievement and end select, reached as the story type the server names;
// doubt part info and end info, reached when the story start and end replies carry their blocks.
public class MissionTests
{
	/// <summary>
	/// Works on whichever directory holds the replies: the setup's dir before the run, or
	/// run.ServerData during it.
	/// </summary>
	static void StoryType(string dir, string type, int hurdle)
	{
		Route.Edit(Path.Combine(dir, "select_story_start_api.php.json"), json => {
			json["story_type_name"] = type;
			json["hurdle_motedo"] = hurdle;
		});
	}

	// The mission cleared, by the appeal time's hurdle-clear popup or the mission's challenge button, ends with the clear
	// animation and the story goes on to the next story type: here an achievement, which leads to end select.
	[Fact]
	public void AMissionStoryShowsTheMotedoMissionAndItsClearLeadsToTheAchievementAndEndSelect()
	{
		// Story end names Achievement, so the cleared mission moves on there. Appeal time end
		// carries hurdle_clear_flag, which brings up the hurdle-clear popup.
		using (GameRun run = Route.AtMyPage(dir => {
			StoryType(dir, "MotedoMission", 50);
			Route.Edit(Path.Combine(dir, "story_end_api.php.json"), json => json["story_type_name"] = "Achievement");
			Route.Edit(Path.Combine(dir, "appeal_time_end_api.php.json"), json => json["hurdle_clear_flag"] = true);
		}))
		{
			// The second play reuses the first four steps, leaving the tree dump out.
			string[] toStory = { "tap StartButton", "wait 3", "tap button_saveslot_start", "wait 8", "tree" };
			string mission = run.Play(Route.FromMyPage(Route.Concat(toStory,
				"tap AppealTimeButton", "wait 4", "tap button_appealtime_start", "wait 8", "tap button_appealtime_choice_a_slice", "wait 10",
				"tap AppealTimeImage/Button", "wait 4", "tree", "tap OKButton", "wait 5")));
			Assert.Contains("Scene: MotedoMissionScene", mission);
			Assert.Contains("RequiredMotedoScoreLabel label=\"50\"", mission);
			Assert.Contains("DiffMotedoScoreLabel label=\"40\"", mission);
			// Checked only after appeal time began, so the popup title and the achievement scene
			// come from the clear.
			string appeal = mission.Substring(mission.IndexOf("Scene: AppealTimeBaseScene"));
			Assert.Contains("Title label=\"[b]モテドMissionに必要な\\nモテドが貯まりました[/b]\"", appeal);
			Assert.Contains("Scene: AchievementScene", appeal);

			// The second play runs with a hurdle of 5 and goes through the challenge button rather
			// than appeal time.
			StoryType(run.ServerData, "MotedoMission", 5);
			string achievement = run.Play(Route.FromMyPage(toStory[0], toStory[1], toStory[2], toStory[3], "tap ChallengeButton", "wait 5", "tree",
				"tap EndSelectButton", "wait 5", "tree"));
			// Searching past the mission scene ensures the achievement follows it in this play.
			Assert.Contains("Scene: AchievementScene", achievement.Substring(achievement.IndexOf("Scene: MotedoMissionScene")));
			Assert.Contains("DoubtPartScore label=\"800\"", achievement);
			Assert.Contains("Scene: EndSelectScene", achievement);
		}
	}

	[Fact]
	public void TheMilumeBlockShowsTheDoubtPartInfoBeforeTheStoryAndTheMotedoBlockTheEndInfoAfterIt()
	{
		using (GameRun run = Route.AtMyPage(dir => {
			// The milume block on the start reply puts the doubt part info scene before the story;
			// its rank image and the 300 for least misses are checked.
			Route.Edit(Path.Combine(dir, "select_story_start_api.php.json"), json => json["doubt_part_milume_info"] = JsonNode.Parse(
				"{\"s_rank_hurdle_milume\":1000,\"least_miss_count\":0,\"least_miss_receive_milume\":300,\"less_miss_count\":2,\"less_miss_receive_milume\":200,"
				+ "\"middle_miss_count\":4,\"middle_miss_receive_milume\":100,\"more_miss_count\":6,\"more_miss_receive_milume\":50,\"most_miss_count\":8,"
				+ "\"most_miss_receive_milume\":10,\"rank_image_file_name\":\"rank_a.png\"}"));
			Route.Edit(Path.Combine(dir, "story_end_api.php.json"), json => json["doubt_part_motedo_info"] = JsonNode.Parse(
				"{\"doubt_image_filename\":\"read_doubt_01.png\",\"s_rank_hurdle_motedo\":100,\"a_rank_hurdle_motedo\":50,\"b_rank_hurdle_motedo\":20}"));
		}))
		{
			string output = run.Play(Route.FromMyPage("tap StartButton", "wait 3", "tap button_saveslot_start", "wait 5", "tree",
				"tap button_milumeinfo_doubt_start", "wait 6", "tap OptionButton", "wait 1", "tap FastForwardButton", "wait 5", "tree",
				"tap button_endinfo_start_story", "wait 4"));
			string info = output.Substring(output.IndexOf("Scene: DoubtPartMilumeInfoScene"));
			Assert.Contains("RankImage texture=rank_a.png", info);
			Assert.Contains("Label label=\"300\"", info);
			// Cut at the story, so the end info checks only see what follows it.
			string end = info.Substring(info.IndexOf("Scene: Story"));
			Assert.Contains("Scene: EndInfoMotedoScene", end);
			Assert.Contains("Button texture=read_doubt_01.png", end);
			Assert.Contains("Label label=\"15\"", end);
			Assert.Contains("Scene: MyPageScene", end.Substring(end.IndexOf("Scene: EndInfoMotedoScene")));
		}
	}

}
