/*
 * Each story type's selection scene is opened from the first story and checked for a value read
 * from the episode's data. The second test appends a second selection and its choice to the
 * episode's SQL between a server stop and start, then checks that the choice scene still lists
 * only the shown selection's choice.
 */
using System.IO;
using Xunit;

// The selection scenes a story's type leads to, each showing its story data.
public class StorySelectionTests
{
	/// <summary>
	/// Each row pairs a story type with the scene it should open and a label or texture that scene
	/// shows from the story data.
	/// </summary>
	[Theory]
	[InlineData("StorySelectionChara", "StorySelectionCharaScene", "CharaIcon texture=icon_02.png")]
	[InlineData("StorySelectionManyChara", "StorySelectionManyCharaScene", "CharaIcon texture=icon_02.png")]
	[InlineData("StorySelectionMember", "StorySelectionMemberScene", "CharaIcon texture=icon_02.png")]
	[InlineData("StorySelectionChoice", "StorySelectionChoiceScene", "label=\"様子を見る\"")]
	[InlineData("EvidenceSelect", "EvidenceSelectScene", "TitleLabel label=\"証拠を選んでください\"")]
	public void StoryTypeLeadsToItsSelectionScene(string storyType, string scene, string shown)
	{
		using (GameRun run = StoryChatTests.StoryRun(storyType))
		{
			string output = run.Play(Route.Concat(StoryChatTests.ToStory, "wait 2", "tree"));
			Assert.Contains("Scene: " + scene, output);
			Assert.Contains(shown, output);
			// Any exception text in the output fails the row, even when the scene and its data
			// appeared.
			Assert.DoesNotContain("Exception", output);
		}
	}

	// With a second selection's choice in the story's table, the drum holds only the choices of the selection shown.
	[Fact]
	public void ChoiceSceneShowsOnlyTheChoicesOfItsSelection()
	{
		using (GameRun run = StoryChatTests.StoryRun("StorySelectionChoice"))
		{
			// The server stays stopped while the served SQL source is appended to, and is started
			// again before play.
			run.StopServer();
			string sql = Path.Combine(run.ServerData, "zips/episode/1/ggl/episode_001.zip/story_001.sqlite.sql");
			// Selection 2 and its choice, sorted after the shown ones, are what the DoesNotContain
			// assertion below looks for.
			File.AppendAllText(sql, "INSERT INTO `m_story_selection` (`m_story_selection_id`, `question`, `bg_file_name`, `swf_file_name`, `del_flag`) VALUES (2, '次は？', 'bg_selection_01.png', '', 0);\n"
				+ "INSERT INTO `m_story_selection_choice` (`m_story_selection_choice_id`, `m_story_selection_id`, `answer`, `swf_file_name`, `se_file_name`, `del_flag`, `sort_number`) VALUES (3, 2, '立ち去る', '', 'se_e20.mp3', 0, 3);\n");
			run.StartServer();
			string output = run.Play(Route.Concat(StoryChatTests.ToStory, "wait 2", "tree"));
			Assert.Contains("Scene: StorySelectionChoiceScene", output);
			Assert.Contains("label=\"様子を見る\"", output);
			Assert.DoesNotContain("立ち去る", output);
		}
	}
}
