using Xunit;

// Job 1: start-up (top API, first-start movie, start screen).
public class StartUpTests
{
	[Fact]
	public void FirstStartShowsThePrologueMovieThenTheStartScreen()
	{
		using (GameRun run = new GameRun())
		{
			string output = run.Play("wait 5", "tree");
			Assert.Contains("Scene: InitScene", output);
			Assert.Contains("Scene: MovieScene", output);
			Assert.Contains("Scene: StartScene", output);
			Assert.Contains("DownloadButton", output);
		}
	}
}
