/*
 * Plays a story from the save slot or straight from start-up, reusing setups and command routes
 * from StoryMapTests and StoryChatTests. It checks where fast forward leaves the player.
 */
using Xunit;

// Story play from the save slot: lines, evidence box, memo, history, fast forward, end.
public class StoryPlayTests
{
	[Fact]
	public void SaveSlotStartsTheStoryWhoseToolsWorkAndFastForwardEndsIt()
	{
		using (GameRun run = StoryMapTests.PastTutorial())
		{
			string output = run.Play(Route.Concat(StoryMapTests.ToMyPage,
				"tap StartButton", "wait 3", "tree",
				"tap button_saveslot_start", "wait 6", "tap StoryWindow", "wait 1",
				"tap EvidenceButton", "wait 2", "tree", "tap StoryBackButton", "wait 1",
				"tap MobileMenuButton", "wait 1", "tap NotesIcon", "wait 2", "tree", "tap BackToStory", "wait 1",
				"tap OptionButton", "wait 1", "tap HistoryButton", "wait 2", "tree", "tap button_popup_close", "wait 1",
				"tap OptionButton", "wait 1", "tap FastForwardButton", "wait 5"));
			Assert.Contains("StoryName label=\"プロローグ\"", output);
			// Removing carriage returns lets the newline pin the exact scene name Story, not a
			// longer name that starts with it.
			Assert.Contains("Scene: Story\n", output.Replace("\r", ""));
			Assert.Contains("StoryWindow label=\"花子\\nユウト、昨日の夜はどこにいたの？\"", output);
			Assert.Contains("Name label=\"差出人のない手紙\"", output);
			Assert.Contains("MemoText label=\"ユウトは昨日の夜どこにいたのか\"", output);
			Assert.Contains("HistoryLabel label=\"花子\\nユウト、昨日の夜はどこにいたの？\"", output);
			Assert.Contains("TotalPageLabel label=\"2\"", output);
			// The cut runs to the last scene line plus the expected text's length, so EndsWith
			// holds only when that last scene is MyPageScene.
			Assert.EndsWith("Scene: MyPageScene", output.Substring(0, output.LastIndexOf("Scene: ") + "Scene: MyPageScene".Length));
		}
	}

	// A love-part story that clears its episode goes back to the story map and stays there.
	[Fact]
	public void LovePartEpisodeClearEndsOnTheStoryMap()
	{
		using (GameRun run = new GameRun(dir =>
		{
			Route.RegStep(dir, 120);
			// Path is written in full because this file imports only Xunit.
			Route.Edit(System.IO.Path.Combine(dir, "story_start_api.php.json"), json =>
			{
				json["season_id"] = 1;
				json["episode_clear_flag"] = true;
			});
		}))
		{
			string output = run.Play(Route.Concat(StoryChatTests.ToStory,
				"tap OptionButton", "wait 1", "tap FastForwardButton", "wait 8"));
			// The text from the last scene line onward must begin with StoryMapScene.
			Assert.StartsWith("Scene: StoryMapScene", output.Substring(output.LastIndexOf("Scene: ")));
		}
	}
}
