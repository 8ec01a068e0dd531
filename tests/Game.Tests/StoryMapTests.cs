using System.IO;
using System.Text.Json.Nodes;
using Xunit;

// Story map (doubt and love tabs), status popup, episode download.
public class StoryMapTests
{
	// A player past the tutorial (reg_step 210) lands on my page after the first download.
	internal static GameRun PastTutorial()
	{
		return new GameRun(dir => Route.RegStep(dir, 210));
	}

	internal static readonly string[] ToMyPage =
	{
		"wait 4", "tap button_popup_policy_agree_small", "wait 1", "tap Background", "wait 1",
		"tap button_popup_ok", "wait 8", "tap OKButton", "wait 2",
	};

	// The love chara's episode picker, given a second episode with its own picture, is swiped to it.
	[Fact]
	public void MapShowsStatusAndLoveTabThenReadingDownloadsTheEpisodeAndPlaysIt()
	{
		using (GameRun run = new GameRun(dir => {
			Route.RegStep(dir, 210);
			Route.Edit(Path.Combine(dir, "love_map_api.php.json"), json => {
				JsonNode episodes = json["episode_type_list"]["1"]["episode_list"];
				episodes["2"] = episodes["1"].DeepClone();
				episodes["2"]["m_episode_id"] = 12;
				episodes["2"]["image_file_name"] = "love_image_02.png";
			});
			File.AppendAllText(Path.Combine(dir, "zips/init/ggl/init_common.zip/_blank.txt"), "love_image_02.png\n");
		}))
		{
			string output = run.Play(Route.Concat(ToMyPage,
				"tap StoryMapButton", "wait 4", "tree",
				"tap button_header_status", "wait 2", "tree",
				"tap TabLoveOff", "wait 4", "tree",
				"tap ItemBackground", "wait 3", "swipe ItemBackground -146 0", "wait 2", "tree",
				"tap TabDoubtOff", "wait 4", "tap ReadDoubtButton", "wait 6", "tree"));
			Assert.Contains("Scene: StoryMapScene", output);
			Assert.Contains("ReadDoubtButton texture=read_doubt_01.png", output);
			Assert.Contains("ChapterProgressLabel label=\"1 / 5\"", output);
			Assert.Contains("StatusPopup", output);
			Assert.Contains("TrueEndLamp sprite=object_status_popup_doubt_part_true_off", output);
			Assert.Contains("ItemBackground texture=love_chara_01.png", output);
			Assert.Contains("Background texture=love_image_02.png", output);
			Assert.Contains("Scene: EpisodeDownloadScene", output);
			Assert.Contains("Scene: Story\n", output.Replace("\r", ""));
			Assert.Contains("StoryWindow label=\"\\n春の夜、駅前のカフェ。\"", output);
		}
	}
}
