/*
 * Starts the game under GameRun and checks from its printed output which scenes start-up passes
 * through; some runs first edit the top API's JSON reply. TopApi does that edit inside the setup
 * callback handed to GameRun, before any Play runs. Order is checked by text position, so several
 * tests cut the output at the first DoubtStart mark.
 */
using System.IO;
using Xunit;

// Start-up (top API, first-start movie, start screen).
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

	[Fact]
	public void FirstStartDownloadsTheInitDataAndTheNextStartSkipsIt()
	{
		using (GameRun run = new GameRun())
		{
			string output = run.Play("wait 4", "tap button_popup_policy_agree_small", "wait 1", "tap CloseButton", "wait 1", "tap Background", "wait 1",
				"tap OKButton", "wait 8");
			Assert.Contains("Scene: InitDownloadScene", output);
			Assert.Contains("Scene: NameSettingScene", output);
			// The init download leaves this picture under run.Data/player, and the second Play
			// must then skip InitDownloadScene.
			Assert.True(File.Exists(Path.Combine(run.Data, "player", "bg_initdownload_01.png")));

			output = run.Play("wait 4", "tap Background", "wait 2");
			Assert.DoesNotContain("Scene: InitDownloadScene", output);
			Assert.Contains("Scene: NameSettingScene", output);
		}
	}

	[Fact]
	public void MaintenanceCodeFromTheTopApiShowsTheMaintenanceSceneWithItsEndDate()
	{
		// Replacing the opening brace puts ERROR_CODE and the end-date field at the front of the
		// reply.
		using (GameRun run = new GameRun(dir => TopApi(dir, "{", "{\"ERROR_CODE\": 999, \"maintenance_end_date\": \"2030/01/01 12:00\",")))
		{
			string output = run.Play("wait 3", "tree");
			Assert.Contains("Scene: MaintenanceScene", output);
			Assert.Contains("2030/01/01 12:00", output);
			Assert.DoesNotContain("Scene: MovieScene", output);
		}
	}

	[Fact]
	public void ForceUpdateCodeFromTheTopApiShowsTheForceUpdateSceneWhoseOkOpensTheStore()
	{
		using (GameRun run = new GameRun(dir => TopApi(dir, "{", "{\"ERROR_CODE\": 800,")))
		{
			string output = run.Play("wait 3", "tree", "tap OKButton", "wait 1");
			Assert.Contains("Scene: ForceUpdateScene", output);
			Assert.Contains("アプリが更新されています", output);
			Assert.Contains("OpenURL: ", output);
		}
	}

	[Fact]
	public void TransferredDataFromTheTopApiEndsOnTheNoPlayScene()
	{
		using (GameRun run = new GameRun(dir => TopApi(dir, "{", "{\"is_transfer_flag\": true,")))
		{
			string output = run.Play("wait 5", "tree");
			// Only text before the first DoubtStart counts, trimmed, so the last scene line there
			// must be NoPlayScene; with no DoubtStart, IndexOf gives -1 and Substring throws.
			Assert.EndsWith("Scene: NoPlayScene", output.Substring(0, output.IndexOf("DoubtStart")).Trim());
			Assert.Contains("データが引継がれたため", output);
		}
	}

	[Fact]
	public void UnsupportedDeviceIsWarnedBeforeTheMovie()
	{
		using (GameRun run = new GameRun(dir => TopApi(dir, "\"unsupported_flag\": false", "\"unsupported_flag\": true")))
		{
			string output = run.Play("wait 3", "tree", "tap OKButton", "wait 3");
			// MovieScene may not appear before DoubtStart but must appear later, once OK has
			// closed the warning.
			Assert.DoesNotContain("Scene: MovieScene", output.Substring(0, output.IndexOf("DoubtStart")));
			Assert.Contains("正常に動作しない可能性があります", output);
			Assert.Contains("Scene: MovieScene", output);
		}
	}

	// Replaces text in the top API's reply.
	static void TopApi(string dir, string from, string to)
	{
		// string.Replace changes every occurrence of from, and if from is not found the file is
		// written back unchanged.
		string top = Path.Combine(dir, "top_api.php.json");
		File.WriteAllText(top, File.ReadAllText(top).Replace(from, to));
	}
}
