using System.IO;
using Xunit;

// Error paths through DoubtDelegate.
public class ErrorPathTests
{
	// From the start screen to the first-start download, taps spaced past the button lockout.
	static readonly string[] ToInitDownload = { "wait 4", "tap button_popup_policy_agree_small", "wait 1", "tap CloseButton", "wait 1", "tap Background", "wait 1", "tap OKButton", "wait 2" };

	// On through the init download and name setting to the first story.
	internal static readonly string[] ToStory = [.. ToInitDownload, "wait 8", "tap RandomButton", "wait 1", "tap OKButton", "wait 1", "tap button_popup_yes", "wait 6"];

	[Fact]
	public void UnansweredDownloadListOffersRetryWhileRetryCountIsFiveOrLessThenBackToTopAndTheStoredReportIsSentOnTheNextStart()
	{
		using (GameRun run = new GameRun(dir => {
			File.Delete(Path.Combine(dir, "common_download_api.php.json"));
			File.Move(Path.Combine(dir, "error_send_api.php.json"), Path.Combine(dir, "error_send_api.php.json.off"));
		}))
		{
			string[] commands = ToInitDownload;
			for (int i = 0; i < 6; i++) commands = [.. commands, "tree", "tap OKButton", "wait 1"];
			string output = run.Play([.. commands, "tree", "tap OKButton", "wait 2"]);
			Assert.Equal(6, Count(output, "通信に失敗しました\\n再接続しますか？\""));
			Assert.Equal(1, Count(output, "通信に失敗しました\\nTOPページに戻ります\""));
			Assert.Equal(2, Count(output, "Scene: StartScene"));
			string log = Path.Combine(run.Data, "player", "err.log");
			Assert.Contains("common_download_api.php", File.ReadAllText(log));

			File.Move(Path.Combine(run.ServerData, "error_send_api.php.json.off"), Path.Combine(run.ServerData, "error_send_api.php.json"));
			output = run.Play("wait 5");
			Assert.Contains("Send Error Success:True", output);
			Assert.False(File.Exists(log));
		}
	}

	// The episode's SQLite file arrives as plain text (its .sql not built), or not at all.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BrokenOrMissingStorySqliteGivesTheDataBrokenPopupThenTheStartScreen(bool broken)
	{
		using (GameRun run = new GameRun(dir => {
			string sql = Path.Combine(dir, "zips", "episode", "1", "ggl", "episode_001.zip", "story_001.sqlite.sql");
			if (broken) File.Move(sql, sql.Substring(0, sql.Length - 4));
			else File.Delete(sql);
		}))
		{
			string output = run.Play([.. ToStory, "tap EvidenceButton", "wait 1", "tree", "tap OKButton", "wait 2"]);
			Assert.Contains("Scene: Story", output);
			Assert.Contains("アプリ素材の一部が\\n不足しております", output);
			Assert.Equal(2, Count(output, "Scene: StartScene"));
		}
	}

	// The download list's first file is a picture, with no zip entries: the first-start download goes on past it through
	// the other files to the name setting.
	[Fact]
	public void AListedFileWithNoZipEntriesStillLetsTheFirstStartDownloadFinish()
	{
		using (GameRun run = new GameRun(dir => Route.Edit(Path.Combine(dir, "common_download_api.php.json"), json => {
			json["download_file"]["3"] = json["download_file"]["1"].DeepClone();
			json["download_file"]["1"]["file_name"] = "bg_initdownload_extra.png";
		})))
		{
			string output = run.Play([.. ToInitDownload, "wait 15"]);
			Assert.Contains("Scene: NameSettingScene", output);
			Assert.True(File.Exists(Path.Combine(run.Data, "player", "bg_initdownload_01.png")));
		}
	}

	internal static int Count(string text, string part)
	{
		int count = 0;
		for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + part.Length)) count++;
		return count;
	}
}
