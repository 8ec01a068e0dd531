using Xunit;

// The selection scenes a story's type leads to, each showing its story data.
public class StorySelectionTests
{
	/// <summary>
	/// Each row gives the story type to set, the scene it must reach, and a text that scene must
	/// show.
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
			// Any "Exception" in the output fails the row, even when the scene did show.
			Assert.DoesNotContain("Exception", output);
		}
	}
}
