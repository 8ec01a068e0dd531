using Xunit;

// Job 9: story seek: a room's objects, a comment, then the evidence got and counted on the bar.
public class StorySeekTests
{
	[Fact]
	public void TappingAnObjectGivesItsEvidence()
	{
		using (GameRun run = StoryChatTests.StoryRun("StorySeek", "StorySeekKuronoRoom"))
		{
			string output = run.Play(Route.Concat(StoryChatTests.ToStory,
				"wait 2", "tap StorySeekGuideDisplayMaskButton", "wait 1", "tap Photo", "wait 2", "tap CommentButton", "wait 3", "tree",
				"tap Tape", "wait 3", "tree"));
			Assert.Contains("Scene: StorySeekScene", output);
			Assert.Contains("Photo texture=storyseek_kuronoroom_photo.png", output);
			Assert.Contains("Frame texture=evidence_90.png", output);
			Assert.Contains("Label label=\"1[ffffff]/3\"", output);
		}
	}
}
