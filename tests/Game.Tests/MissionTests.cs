using System.IO;
using Xunit;

// Job 12: motedo mission, achievement and end select, reached as the story type the server names.
public class MissionTests
{
	static void StoryType(string dir, string type, int hurdle)
	{
		Route.Edit(Path.Combine(dir, "select_story_start_api.php.json"), json => {
			json["story_type_name"] = type;
			json["hurdle_motedo"] = hurdle;
		});
	}

	[Fact]
	public void AMissionStoryShowsTheMotedoMissionAndAnAchievementStoryLeadsToEndSelect()
	{
		using (GameRun run = Route.AtMyPage(dir => StoryType(dir, "MotedoMission", 50)))
		{
			string[] toStory = { "tap StartButton", "wait 3", "tap button_saveslot_start", "wait 8", "tree" };
			string mission = run.Play(Route.FromMyPage(toStory));
			Assert.Contains("Scene: MotedoMissionScene", mission);
			Assert.Contains("RequiredMotedoScoreLabel label=\"50\"", mission);
			Assert.Contains("DiffMotedoScoreLabel label=\"40\"", mission);

			StoryType(run.ServerData, "Achievement", 0);
			string achievement = run.Play(Route.FromMyPage(toStory[0], toStory[1], toStory[2], toStory[3], toStory[4], "tap EndSelectButton", "wait 5", "tree"));
			Assert.Contains("Scene: AchievementScene", achievement);
			Assert.Contains("DoubtPartScore label=\"800\"", achievement);
			Assert.Contains("Scene: EndSelectScene", achievement);
		}
	}

}
