using Xunit;

// The back key through DoubtDelegate.OnBackKeyEvent.
public class BackKeyTests
{
	[Fact]
	public void BackKeyPausesAutoForwardUnderItsPopupResumesOnCloseAndIsIgnoredWhileAPopupTurnsItOff()
	{
		using (GameRun run = new GameRun())
		{
			string output = run.Play([.. ErrorPathTests.ToStory, "tap AutoForwardButton", "wait 0.5", "back", "wait 3", "tree", "tap NGButton", "wait 3", "tree",
				"tap MobileMenuButton", "wait 0.5", "tap HowToPlayIcon", "wait 0.5", "back", "wait 1", "tree"]);
			string[] trees = output.Split("\nDoubtStart\n");
			Assert.Equal(4, trees.Length);
			// Under the popup the auto-forward mark is gone and the first line stays past its 2 seconds.
			Assert.Contains("BackKeyPopup", trees[1]);
			Assert.DoesNotContain("StorySettingsItem", trees[1]);
			Assert.Contains("label=\"\\n春の夜、駅前のカフェ。\"", trees[1]);
			// Closed with NO: auto forward is back and has moved on.
			Assert.DoesNotContain("BackKeyPopup", trees[2]);
			Assert.Contains("StorySettingsItem", trees[2]);
			Assert.Contains("ユウト、昨日の夜はどこにいたの？", trees[2]);
			// How-to-play turns the back key off.
			Assert.Contains("HowToPlay", trees[3]);
			Assert.DoesNotContain("BackKeyPopup", trees[3]);
		}
	}
}
