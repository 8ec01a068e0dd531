using Xunit;

// Story SNS timeline, comments and profile, opened from the story's mobile menu.
public class StorySnsTests
{
	[Fact]
	public void TimelineLeadsToCommentsAndToAFriendsProfile()
	{
		using (GameRun run = StoryChatTests.StoryRun())
		{
			string output = run.Play(Route.Concat(StoryChatTests.ToStory,
				"tap MobileMenuButton", "wait 1", "tap StorySnsIcon", "wait 3", "tree",
				"tap PostCommentButton", "wait 3", "tree",
				"tap CommentNameButton", "wait 3", "tap TimelineProfileLinkIconButton", "wait 3", "tree"));
			Assert.Contains("Scene: StorySnsScene", output);
			Assert.Contains("PostBodyLabel label=\"新しいカフェに来た\"", output);
			Assert.Contains("CommentBodyLabel label=\"いいね！\"", output);
			Assert.Contains("ProfileBodyLabel label=\"商社勤め\"", output);
		}
	}

	// Opened from the menu no comment has an effect to run, so none stops the scroll behind a mask; the screen is
	// looked at every tenth of a second for longer than a mask's half-second wait.
	[Fact]
	public void CommentsOpenedFromTheMenuPutUpNoMask()
	{
		using (GameRun run = StoryChatTests.StoryRun())
		{
			string[] commands = Route.Concat(StoryChatTests.ToStory, "tap MobileMenuButton", "wait 1", "tap StorySnsIcon", "wait 3", "tap PostCommentButton");
			for (int i = 0; i < 15; i++) commands = [.. commands, "wait 0.1", "tree"];
			string output = run.Play(commands);
			Assert.Contains("CommentBodyLabel label=\"いいね！\"", output);
			Assert.DoesNotContain("CommentMaskButton", output);
		}
	}
}
