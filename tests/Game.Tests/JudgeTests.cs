using System.IO;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

// The judge, entered from the my page's judge button.
public class JudgeTests
{
	[Fact]
	public void JudgeEntryOpensTheJudgeMyPageAndItsVoteWhoseExecutionShowsTheResultPopup()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 5", "tap button_header_status", "wait 3", "tree", "tap CloseButton", "wait 1", "tap VoteButton", "wait 4", "tree",
				"tap ApproachButton", "wait 1", "tap VoteButton", "wait 1", "tree", "tap OKButton", "wait 3", "tree"));
			Assert.Contains("Scene: JudgeMyPageScene", output);
			Assert.Contains("VoteLimitLabel label=\"[b]12/31\"", output);
			Assert.Contains("ForecastLimitLabel label=\"[b]20時まで\"", output);
			Assert.Contains("ForecastA texture=judge_plan_nameplate_02.png", output);
			Assert.Contains("CommentBackgroundA sprite=object_judge_comment_good", output);
			Assert.Contains("ProfileA label=\"20歳　学生\"", output);
			Assert.Contains("Scene: JudgeVoteScene", output);
			Assert.Contains("MyJudgeCardLabel label=\"[b]5[/b]\"", output);
			Assert.Contains("[E3007D]1票[000000]を投票しますか？", output);
			Assert.Contains("ApproachPlate texture=object_judge_vote_popup_mini_result_a.png", output);
			Assert.Contains("VoteCountlabel label=\"[b]128[/b]\"", output);
			Assert.Contains("VoteCountlabel label=\"53\"", output);
		}
	}

	// A player with no forecast yet has empty slots: executing them is refused; a chara picked for the first slot is sent.
	[Fact]
	public void ForecastButtonOpensTheForecastWhoseExecutionReturnsToTheJudgeMyPage()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "judge_forecast_api.php.json"), json => {
			foreach (var slot in json["forecast_list"].AsObject())
			{
				slot.Value["forecast_m_chara_id"] = 0;
				slot.Value["forecast_chara_nameplate_file_name"] = "";
			}
		})))
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 5", "tap ForecastButton", "wait 4", "tap InfoButton", "wait 2", "tap CloseButton", "wait 1", "tap ExecuteButton", "wait 1", "tree",
				"tap OKButton", "wait 1", "tap PlanPlate", "wait 1", "tree", "tap judge_plan_nameplate_02.png", "wait 1", "tap ExecuteButton", "wait 4"));
			Assert.Contains("Scene: JudgeForecastScene", output);
			Assert.Contains("AnnouncementLabel label=\"結果発表は12月31日です\"", output);
			Assert.Contains("WebView: http://web.live-env.example/webview/judge/forecast.php OK", output);
			Assert.Contains("RewardThumbnail texture=judge_plan_header_03.png", output);
			Assert.Contains("RewardRarity label=\"★★★\"", output);
			Assert.Contains("PlanPlate texture=judge_plan_header_02.png", output);
			Assert.Contains("Label label=\"[b]キャラを予想\\nしていません\"", output);
			Assert.Contains("NamePlate texture=judge_plan_nameplate_02.png", output);
			Assert.DoesNotContain("アプリ素材の一部が不足しております", output);
			Assert.Contains("Scene: JudgeMyPageScene", output.Substring(output.IndexOf("Scene: JudgeForecastScene")));
		}
	}

	// The start button plays the judge story: its type opens the approach selection with the effect; a choice
	// continues the story, whose end reply names the selection without the effect.
	[Fact]
	public void StartOpensTheApproachSelectionAndAChoiceLeadsToTheOneWithoutEffect()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 5", "tap StartButton", "wait 4", "tree", "tap ApproachIcon", "wait 4", "tree"));
			Assert.Contains("Scene: JudgeApproachSelectionScene", output);
			Assert.Contains("ThemeImage texture=judge_approach_theme_0201.png", output);
			Assert.Contains("ApproachIcon texture=button_judge_approach_choice_d.png", output);
			Assert.Contains("BackToPrologueButton texture=button_approach_off.png", output);
			Assert.Contains("Scene: JudgeApproachSelectionNoEffectScene", output);
		}
	}

	// A judge story line shows its comments (type's background, profile, text); one goes after its display time,
	// the next line's when comments are switched off.
	[Fact]
	public void JudgeStoryCommentsGoAfterTheirDisplayTimeOrWhenSwitchedOff()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "judge_story_start_api.php.json"), json => json["judge_story_type_name"] = "Story")))
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 5", "tap StartButton", "wait 4", "tree", "wait 9", "tree",
				"tap StoryWindow", "wait 1", "tree", "tap JudgeComment", "wait 2", "tap button_story_setting_invalid_off", "wait 1", "tree"));
			Assert.Contains("Comment sprite=object_judge_comment_good", output);
			Assert.Contains("Profile texture=judge_comment_profile_01.png", output);
			Assert.Contains("Comment sprite=object_judge_comment_bad", output);
			Assert.Single(Regex.Matches(output, "それは怪しい！"));
			Assert.Single(Regex.Matches(output, "王道しかない！"));
		}
	}

	// A closed judge: the my page's judge button asks for the result display and plays the result effect, whose last
	// page shows the forecast and its reward.
	[Fact]
	public void ClosedJudgePlaysTheResultEffectThenMovesToTheResultMyPage()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "mypage_api.php.json"), json => json["judge_open_flag"] = false)))
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 6", "tree", "tap NextButton", "wait 1", "tree", "tap NextButton", "wait 4", "tree"));
			Assert.Contains("Scene: JudgeResultEffectScene", output);
			Assert.Contains("CommentLabel label=\"みんなありがとう！\"", output);
			Assert.Contains("CharaImage texture=object_chara_bustup_large_1.png", output);
			Assert.Contains("RewardRarity label=\"★★★\"", output);
			Assert.Contains("Scene: JudgeResultMypageScene", output);
			Assert.Contains("NextJudgeStartDate label=\"1月15日 12:00～\"", output);
		}
	}

	// With two result files to fetch, the judge button moves on once, after both are ready.
	[Fact]
	public void ClosedJudgeWithTwoResultFilesMovesToTheResultEffectOnce()
	{
		using (GameRun run = Route.AtMyPage(dir => {
			Route.Edit(Path.Combine(dir, "mypage_api.php.json"), json => json["judge_open_flag"] = false);
			Route.Edit(Path.Combine(dir, "judge_result_display_check_api.php.json"), json => json["download_file"]["2"] = new JsonObject { ["file_name"] = "bg_judge_result_initdownload_02.png" });
		}))
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 6"));
			string fromMyPage = output.Substring(output.IndexOf("Scene: MyPageScene"));
			Assert.Single(Regex.Matches(fromMyPage, "Scene: InitDownloadScene"));
			Assert.Single(Regex.Matches(fromMyPage, "Scene: JudgeResultEffectScene"));
		}
	}

	[Fact]
	public void MenuOpensTheVoteRankingAndTheMatching()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 5", "tap MenuButton", "wait 2", "tap RankingButton", "wait 4", "tree",
				"tap JudgeMypage", "wait 4", "tap MenuButton", "wait 2", "tap MatchingButton", "wait 4", "tree"));
			Assert.Contains("Scene: VoteRankingScene", output);
			Assert.Contains("UserNameLabel label=\"審査員Aさん\"", output);
			Assert.Contains("PullDownLabel label=\"1位～50位\"", output);
			Assert.Contains("Scene: MatchingScene", output);
			Assert.Contains("Grade label=\"恋の審査員\"", output);
			Assert.Contains("BestMatchChara texture=object_judge_matching_title_icon_1.png", output);
			Assert.Contains("UserNameLabel label=\"審査員Bさん\"", output);
		}
	}

	// An empty border answer (no borders) still opens the border popup, at its middle size, with its close button.
	[Fact]
	public void BorderCheckWithAnEmptyAnswerOpensTheBorderPopup()
	{
		using (GameRun run = Route.AtMyPage(dir => File.WriteAllText(Path.Combine(dir, "judge_vote_ranking_border_popup_api.php.json"), "{}")))
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 5", "tap MenuButton", "wait 2", "tap RankingButton", "wait 4",
				"tap RankingBonusTabOff", "wait 3", "tap BorderCheckButton", "wait 3", "tree"));
			Assert.Contains("Background texture=bg_judge_ranking_check_bonus_border_popup_middle.png", output);
		}
	}

	// A comment with approach and type chosen but no text keeps the confirm button off, and its tap sends nothing;
	// the typed text turns it on, the confirm shows the new comment over the sent one, and the send completes.
	// The profile without a birthday gets one picked in the date dialog; its typed job info is refused with a space and updated
	// without. The confirm tab lists the sent comments.
	[Fact]
	public void CommentSendRefusesACommentWithoutTextSendsATypedOneAndItsTabListsTheSentOnes()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "judge_profile_setting_api.php.json"), json => json.AsObject().Remove("birth_year"))))
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 5", "tap MenuButton", "wait 2", "tap CommentButton", "wait 4", "tree",
				"tap button_judge_comment_send.png", "wait 1", "tap button_judge_comment_send_approach_a_on.png", "wait 1",
				"tap object_judge_comment_icon_good", "wait 1", "tap button_judge_comment_confirm_off.png", "wait 2", "tree",
				"type TextArea やっぱり王道！", "wait 1", "tree", "tap button_judge_comment_confirm_on.png", "wait 2", "tree",
				"tap PopupBase/Background/Button", "wait 2", "tree", "tap OKButton", "wait 1",
				"tap ProfileBackground/Button", "wait 2", "tap PopupBackground/Button", "wait 1", "date 1990 4 1", "wait 1",
				"type JobInfoInput 営業 部", "tap OKButton", "wait 1", "tree", "tap CommonPopup/Background/OKButton", "wait 1",
				"type JobInfoInput 営業部", "tap OKButton", "wait 2", "tree", "tap CloseButton", "wait 1",
				"tap TabOff", "wait 3", "tree"));
			Assert.Contains("Scene: JudgeCommentSendScene", output);
			Assert.Contains("Label label=\"12月20日 12:00\"", output);
			Assert.Contains("Button sprite=object_judge_comment_icon_bad_off", output);
			Assert.Contains("Button texture=button_judge_comment_confirm_off.png", output);
			Assert.Contains("Button texture=button_judge_comment_confirm_on.png", output);
			Assert.Contains("Label label=\"コメントを送りますか？\"", output);
			Assert.Contains("Label label=\"コメントの送信が\\n完了しました\"", output);
			Assert.Contains("職業詳細に特殊な文字が含まれています", output);
			Assert.Contains("Label label=\"1990\"", output);
			Assert.Contains("PopupBackground texture=bg_judge_profile_popup_confirm.png", output);
			Assert.DoesNotContain("通信に失敗しました", output);
			Assert.Contains("TabOn texture=button_judge_comment_tab_confirm_on.png", output);
			Assert.Contains("Label label=\"王道が一番！\"", output);
		}
	}

	// A typed comment with a special character is refused with its message and nothing is sent.
	[Fact]
	public void CommentSendRefusesACommentWithASpecialCharacter()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 5", "tap MenuButton", "wait 2", "tap CommentButton", "wait 4",
				"tap button_judge_comment_send.png", "wait 1", "tap button_judge_comment_send_approach_a_on.png", "wait 1",
				"tap object_judge_comment_icon_good", "wait 1", "type TextArea 王道 最高", "wait 1", "tap button_judge_comment_confirm_on.png", "wait 2", "tree"));
			Assert.Contains("コメントに特殊な文字が\\n含まれています", output);
			Assert.DoesNotContain("コメントを送りますか？", output);
		}
	}

	// The judge being counted: any judge reply with judge_calculating_flag moves the judge screens to the finish.
	[Fact]
	public void ACountingJudgeMovesToTheFinishWhoseButtonReturnsToMyPage()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "judge_vote_api.php.json"), json => json["judge_calculating_flag"] = true)))
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 5", "tap VoteButton", "wait 3", "tree", "tap button_popup_mypage_large.png", "wait 4"));
			Assert.Contains("Scene: JudgeFinishScene", output);
			Assert.Contains("Label label=\"12月31日 21:00をもって", output);
			Assert.Contains("Scene: MyPageScene", output.Substring(output.IndexOf("Scene: JudgeFinishScene")));
		}
	}

	// A judge story updated since the entry's download is fetched at its start; the next judge entry then downloads nothing.
	[Fact]
	public void JudgeStoryDownloadKeepsTheJudgeUpdateTimeSoTheNextEntryGoesStraightToTheJudgeMyPage()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "judge_story_start_api.php.json"), json => json["judge_last_update"] = 2)))
		{
			string output = run.Play(Route.FromMyPage("tap JudgeButton", "wait 5", "tap StartButton", "wait 6", "tap JudgeMypage", "wait 1", "tap OKButton", "wait 4",
				"tap NormalMypageButton", "wait 4", "tap JudgeButton", "wait 5"));
			Assert.Contains("Scene: JudgeApproachSelectionScene", output);
			string fromMyPage = output.Substring(output.LastIndexOf("Scene: MyPageScene"));
			Assert.Contains("Scene: JudgeMyPageScene", fromMyPage);
			Assert.DoesNotContain("Scene: InitDownloadScene", fromMyPage);
		}
	}

	// A judge updated since the player's last judge download: on the next start, the second-season my page's judge button
	// downloads it before the judge my page.
	[Fact]
	public void SecondSeasonJudgeEntryDownloadsAJudgeUpdatedSinceTheLastEntry()
	{
		using (GameRun run = Route.AtMyPage(dir => {
			Route.Edit(Path.Combine(dir, "top_api.php.json"), json => { json["season_id"] = 3; json["reg_step"] = 240; });
			Route.Edit(Path.Combine(dir, "doubt2_mypage_api.php.json"), json => json["judge_open_flag"] = true);
		}))
		{
			run.Play(Route.FromMyPage("tap JudgeButton", "wait 5"));
			Route.Edit(Path.Combine(run.ServerData, "judge_entry_status_api.php.json"), json => json["judge_last_update"] = 2);
			string output = run.Play("wait 4", "tap CloseButton", "wait 1", "tap Background", "wait 12", "tap CloseButton", "wait 1", "tap JudgeButton", "wait 5");
			string fromMyPage = output.Substring(output.IndexOf("Scene: DoubtTwoMyPageScene"));
			Assert.Contains("Scene: InitDownloadScene", fromMyPage);
			Assert.Contains("Scene: JudgeMyPageScene", fromMyPage);
		}
	}
}
