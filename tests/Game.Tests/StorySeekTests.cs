using Xunit;

// Story seek: a room's objects, a comment, then the evidence got and counted on the bar.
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

	// The room turned by a swipe to its next view, whose floor, reached, zooms in; a downward flick leaves the zoom.
	[Fact]
	public void SwipeTurnsTheRoomAndAFlickDownLeavesAZoom()
	{
		using (GameRun run = StoryChatTests.StoryRun("StorySeek", "StorySeekOtakuRoom"))
		{
			string output = run.Play(Route.Concat(StoryChatTests.ToStory, "wait 2", "tap StorySeekGuideDisplayMaskButton", "wait 1",
				"tap StorySeekGuideDisplayMaskButton", "wait 1", "swipe BgRoomFront -100 0", "wait 1", "tap Floor", "wait 1", "tree",
				"swipe BgRoomBackForward 0 -100", "wait 1", "tree"));
			int zoomed = output.IndexOf("BgRoomBackForward texture=storyseek_otakuroom_bg_otaku_floor.png");
			Assert.True(zoomed > 0, output);
			Assert.DoesNotContain("BgRoomBackForward", output.Substring(zoomed + 20));
		}
	}
}
