using System.IO;
using Xunit;

// Job 17: the second season, switched to from the season select of the my page's status popup.
public class DoubtTwoTests
{
	[Fact]
	public void SeasonSwitchOpensTheSecondSeasonMyPage()
	{
		using (GameRun run = new GameRun(dir => Route.RegStep(dir, 200)))
		{
			string output = run.Play(EventTests.FromMyPage("tap button_header_status", "wait 2", "tap TabPlayDoubtSelectOff", "wait 1",
				"tap d2_button_status_popup_select_off_color_on_doubt_2.png", "wait 1", "tap d2_button_status_popup_play_doubt_on.png", "wait 4", "tree"));
			Assert.Contains("Scene: DoubtTwoMyPageScene", output);
			Assert.Contains("第2シーズン：新しい疑惑が始まりました", output);
			Assert.Contains("第2シーズン 第1話 再会", output);
		}
	}
	// A second-season story with a group chat and no story chat: the mobile menu's chat opens the group chat list.
	[Fact]
	public void StoryChatIconOpensTheGroupChatListWithItsTalks()
	{
		using (GameRun run = new GameRun(dir =>
		{
			Route.RegStep(dir, 120);
			Route.Edit(Path.Combine(dir, "story_start_api.php.json"), json => {
				json["season_id"] = 2;
				json["story_chat_script_file_name"] = "";
			});
		}))
		{
			string output = run.Play(Route.Concat(StoryChatTests.ToStory, "wait 4", "tap MobileMenuButton", "wait 1", "tap StoryChatIcon", "wait 3", "tree"));
			Assert.Contains("Scene: DoubtTwoStoryChatTalkListScene", output);
			Assert.Contains("FriendNameLabel label=\"ユウト\"", output);
		}
	}
}
