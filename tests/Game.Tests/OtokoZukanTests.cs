using System.IO;
using System.Text.Json.Nodes;
using Xunit;

// The otoko zukan (catalog and ranking); otoko file gain with the zukan level up, and chara file gain,
// reached as the story types the server names.
public class OtokoZukanTests
{
	// The catalog lists the server's files at open, and again back on the file tab, sorted as its pull-down says (newest first);
	// the pull-down's rarity puts the rarer file first.
	[Fact]
	public void TheZukanListsItsFilesNewestFirstAndShowsItsLevelAndTheRankingTab()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "chara_file_collection_api.php.json"), json => {
			JsonNode second = json["get_otoko_file_list"]["1"].DeepClone();
			second["otoko_file_id"] = 2;
			second["file_number"] = 2;
			second["get_flag"] = false;
			second["rarity"] = 1;
			json["get_otoko_file_list"]["2"] = second;
		})))
		{
			string output = run.Play(Route.FromMyPage("tap EventOtokozukanButton", "wait 4", "tree", "tap storymap_end_explain_close_button", "wait 2",
				"tap OffZukanRankingTab", "wait 3", "tree", "tap OffOtokoFileListTab", "wait 3", "tree",
				"select SortPullDown レア度順", "wait 2", "tree"));
			Assert.Contains("Scene: OtokoZukanScene", output);
			Assert.Contains("Body texture=bg_whats_otoko_onna_zukan.png", output);
			Assert.Contains("ZukanLevelLabel label=\"1\"", output);
			Assert.Contains("UserNameLabel label=\"佐藤さん\"", output);
			Assert.Contains("ランキング更新時間", output);
			string atOpen = output.Substring(output.IndexOf("Scene: OtokoZukanScene"), output.IndexOf("ランキング更新時間") - output.IndexOf("Scene: OtokoZukanScene"));
			string backOnFiles = output.Substring(output.IndexOf("ランキング更新時間"));
			foreach (string list in new[] { atOpen, backOnFiles })
			{
				Assert.Contains("CurrentSelectedSortTypeLabel label=\"新着順\"", list);
				Assert.Contains("FileThumbNailisAquired:True:Number:1:Rarity:3 texture=otoko_thumb_01.png", list);
				Assert.True(list.IndexOf("Number:2:") >= 0 && list.IndexOf("Number:2:") < list.IndexOf("Number:1:"));
			}
			string byRarity = output.Substring(output.IndexOf("CurrentSelectedSortTypeLabel label=\"レア度順\""));
			Assert.True(byRarity.IndexOf("Number:1:") >= 0 && byRarity.IndexOf("Number:1:") < byRarity.IndexOf("Number:2:"));
		}
	}

	[Fact]
	public void AnOtokoFileGainShowsTheFileAndTheZukanLevelUpThenTheCharaFileGainFollows()
	{
		using (GameRun run = Route.AtMyPage(dir => {
			Route.Edit(Path.Combine(dir, "select_story_start_api.php.json"), json => json["story_type_name"] = "OtokoFileGain");
			Route.Edit(Path.Combine(dir, "story_end_api.php.json"), json => json["story_type_name"] = "CharaFileGain");
			Route.Edit(Path.Combine(dir, "otokofile_gain_api.php.json"), json => {
				json["get_otoko_file_list"][0]["show_zukan_level_up_flag"] = true;
				json["get_otoko_file_list"][0]["collection_level"] = 2;
			});
		}))
		{
			string output = run.Play(Route.FromMyPage("tap StartButton", "wait 3", "tap button_saveslot_start", "wait 5", "tree",
				"tap OKButton", "wait 2", "tap NextButton", "wait 4", "tree"));
			string otokoFile = output.Substring(output.IndexOf("Scene: OtokoFileGainScene"));
			Assert.Contains("Frame texture=bg_event_get_otokofile.png", otokoFile);
			Assert.Contains("TitleLabel label=\"ユウトの秘密\"", otokoFile);
			Assert.Contains("LevelLabel label=\"002\"", otokoFile);
			string charaFile = otokoFile.Substring(otokoFile.IndexOf("Scene: CharaFileGainScene"));
			Assert.Contains("Frame texture=d2_bg_get_otokofile.png", charaFile);
			Assert.Contains("UngainCount label=\"[b]9\"", charaFile);
		}
	}

	// The ranking scrolled to the player's own rank lays rows out from it, below and above in turn; when the rows below
	// run out, the remaining rows above are still built.
	[Fact]
	public void TheRankingAtTheOwnRankShowsEveryRowAboveItWhenFewerAreBelow()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "zukan_ranking_api.php.json"), json => {
			json["border_list"][0]["scroll_view_position_type"] = 1;
			JsonArray ranks = new JsonArray();
			string[] names = { "赤井", "青木", "黒田", "白石", "山田" };
			for (int i = 0; i < names.Length; i++)
			{
				JsonNode rank = json["rank_list"][1].DeepClone();
				rank["rank"] = i + 1;
				rank["name"] = names[i];
				rank["myrank_flag"] = i == names.Length - 1;
				ranks.Add(rank);
			}
			json["rank_list"] = ranks;
		})))
		{
			string output = run.Play(Route.FromMyPage("tap EventOtokozukanButton", "wait 4", "tap storymap_end_explain_close_button", "wait 2",
				"tap OffZukanRankingTab", "wait 3", "tree"));
			string ranking = output.Substring(output.IndexOf("OnZukanRankingTab"));
			foreach (string name in new[] { "赤井", "青木", "黒田", "白石", "山田" })
			{
				Assert.Contains("UserNameLabel label=\"" + name + "さん\"", ranking);
			}
		}
	}

}
