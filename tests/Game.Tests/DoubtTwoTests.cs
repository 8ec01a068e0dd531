using System.IO;
using Xunit;

// The second season, switched to from the season select of the my page's status popup.
public class DoubtTwoTests
{
	// A second-season player (season 3, reg_step DOUBT_TWO_PROLOGUE_FINISH): the start tap downloads into the second-season my page.
	static GameRun SecondSeasonPlayer(string storyType = null)
	{
		return Route.AtMyPage(dir => {
			Route.Edit(Path.Combine(dir, "top_api.php.json"), json => {
				json["season_id"] = 3;
				json["reg_step"] = 240;
			});
			if (storyType != null)
			{
				Route.Edit(Path.Combine(dir, "select_story_start_api.php.json"), json => {
					json["season_id"] = 3;
					json["story_type_name"] = storyType;
					json["hurdle_motedo"] = storyType == "DoubtTwoMotedoMission" ? 50 : 0;
				});
			}
		});
	}

	[Fact]
	public void SeasonSwitchOpensTheSecondSeasonMyPage()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap button_header_status", "wait 2", "tap TabPlayDoubtSelectOff", "wait 1",
				"tap d2_button_status_popup_select_off_color_on_doubt_2.png", "wait 1", "tap d2_button_status_popup_play_doubt_on.png", "wait 4", "tree"));
			Assert.Contains("Scene: DoubtTwoMyPageScene", output);
			Assert.Contains("第2シーズン：新しい疑惑が始まりました", output);
			Assert.Contains("第2シーズン 第1話 再会", output);
		}
	}

	// Season one cleared at reg_step DOUBT_ONE_CLEAR: the map's last square plays the movie, then the second season's start
	// screen asks for its download and goes on to the first story.
	[Fact]
	public void ClearedSeasonOneMapPlaysTheMovieAndStartsTheSecondSeason()
	{
		using (GameRun run = Route.AtMyPage(dir => {
			Route.Edit(Path.Combine(dir, "mypage_api.php.json"), json => json["reg_step"] = 200);
			Route.Edit(Path.Combine(dir, "doubt_map_api.php.json"), json => json["doubt_part_clear_flag"] = true);
		}))
		{
			string output = run.Play(Route.FromMyPage("tap StoryMapButton", "wait 4", "tap UpArrow", "wait 3",
				"tap d2_button_storymap_go_doubt_two.png", "wait 5", "tree", "tap Background", "wait 1", "tap OKButton", "wait 8"));
			Assert.Contains("Scene: DoubtTwoMovieScene", output);
			Assert.Contains("Activity: com.ixderix.movie.VFMovieActivity", output);
			Assert.Contains("Scene: DoubtTwoStartScene", output);
			Assert.Contains("Background texture=d2_bg_start", output);
			Assert.Contains("Scene: DoubtTwoInitDownloadScene", output);
			Assert.Contains("Scene: Story\n", output.Replace("\r", ""));
		}
	}

	// From the second-season my page: its story map, then a mission story's motedo mission and its appeal time, which
	// clears the mission: the clear popup's OK plays the clear animation and the story goes on (to my page, as the story end says).
	[Fact]
	public void SecondSeasonMapMissionAndAppealTime()
	{
		using (GameRun run = SecondSeasonPlayer("DoubtTwoMotedoMission"))
		{
			Route.Edit(Path.Combine(run.ServerData, "doubt2_appeal_time_end_api.php.json"), json => json["hurdle_clear_flag"] = true);
			string output = run.Play(Route.FromMyPage("tap StoryMapButton", "wait 4", "tree", "tap MypageButton", "wait 4",
				"tap StartButton", "wait 3", "tap button_saveslot_start", "wait 6", "tree",
				"tap AppealTimeButton", "wait 4", "tap d2_appealtime_start_button.png", "wait 5", "tree",
				"tap d2_appealtime_choice_a_button.png", "wait 8", "tap AppealTimeImage/Button", "wait 3", "tree", "tap OKButton", "wait 5"));
			Assert.Contains("Scene: DoubtTwoInitDownloadScene", output);
			Assert.Contains("Scene: DoubtTwoStoryMapScene", output);
			Assert.Contains("ReadDoubtButton texture=d2_read_doubt_01.png", output);
			Assert.Contains("Scene: DoubtTwoMotedoMissionScene", output);
			Assert.Contains("RequiredMotedoScoreLabel label=\"50\"", output);
			Assert.Contains("Scene: DoubtTwoAppealTimeBaseScene", output);
			Assert.Contains("Label label=\"再会した彼に贈るなら？\"", output);
			Assert.Contains("Label label=\"手紙\"", output);
			Assert.Contains("Label label=\"ありがとう、大切にするよ\"", output);
			Assert.Contains("Label label=\"28\"", output);
			Assert.Contains("Next Scene:MyPage", output.Substring(output.IndexOf("Scene: DoubtTwoAppealTimeBaseScene")));
		}
	}

	// A choice without its second-season question id is refused with the failure popup.
	[Fact]
	public void AppealQuestionWithoutSecondSeasonIdsGivesTheFailurePopup()
	{
		using (GameRun run = Route.AtMyPage(dir => {
			Route.Edit(Path.Combine(dir, "top_api.php.json"), json => { json["season_id"] = 3; json["reg_step"] = 240; });
			Route.Edit(Path.Combine(dir, "doubt2_appeal_time_start_api.php.json"), json => json["choice"][0].AsObject().Remove("m_doubt2_appeal_time_question_id"));
		}))
		{
			string output = run.Play(Route.FromMyPage("tap AppealTimeButton", "wait 4", "tree"));
			Assert.Contains("Scene: DoubtTwoAppealTimeBaseScene", output);
			Assert.Contains("アピール情報の取得に失敗しました", output);
		}
	}

	[Fact]
	public void AchievementStoryLeadsToTheSecondSeasonEndSelect()
	{
		using (GameRun run = SecondSeasonPlayer("DoubtTwoAchievement"))
		{
			string output = run.Play(Route.FromMyPage("tap StartButton", "wait 3", "tap button_saveslot_start", "wait 6", "tree",
				"tap EndSelectButton", "wait 4", "tree"));
			Assert.Contains("Scene: DoubtTwoAchievementScene", output);
			Assert.Contains("DoubtPartScore label=\"800\"", output);
			Assert.Contains("Scene: DoubtTwoEndSelectScene", output);
			Assert.Contains("TopImage texture=bar_achievement_endselect_1.png", output);
			Assert.Contains("Button texture=button_achievement_endselect_true.png", output);
		}
	}

	// A second-season story with a group chat and no story chat: the mobile menu's chat opens the group chat list,
	// and a talk opens its posts.
	[Fact]
	public void StoryChatIconOpensTheGroupChatListAndATalkItsPosts()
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
			string output = run.Play(Route.Concat(StoryChatTests.ToStory, "wait 4", "tap MobileMenuButton", "wait 1", "tap StoryChatIcon", "wait 3", "tree",
				"tap FriendBack", "wait 3", "tree"));
			Assert.Contains("Scene: DoubtTwoStoryChatTalkListScene", output);
			Assert.Contains("FriendNameLabel label=\"ユウト\"", output);
			Assert.Contains("Scene: DoubtTwoStoryChatTalkDetailScene", output);
			Assert.Contains("Content label=\"今日は楽しかったね\"", output);
		}
	}
}
