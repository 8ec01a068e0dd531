using System.IO;
using Xunit;

// The event, entered from the my page's event button. Its story screens are reached as the story
// type named by the event story start and end replies, after the event episode download.
public class EventTests
{
	// The event my page, then the event story: StartButton asks event_story_start_api, whose story type opens after the episode download.
	static string[] FromEventStart(params string[] commands)
	{
		return Route.FromMyPage(Route.Concat(new[] { "tap EventMyPageButton", "wait 5", "tap StartButton", "wait 6" }, commands));
	}

	static GameRun StoryTypes(string start, string end = null)
	{
		return Route.AtMyPage(dir => {
			Route.Edit(Path.Combine(dir, "event_story_start_api.php.json"), json => json["event_story_type_name"] = start);
			if (end != null) Route.Edit(Path.Combine(dir, "event_story_end_api.php.json"), json => json["event_story_type_name"] = end);
		});
	}

	[Fact]
	public void EventEntryOpensTheEventMyPageAndItsStartTheRoundRequest()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap EventMyPageButton", "wait 5", "tree", "tap StartButton", "wait 6", "tree",
				"tap ProceedButton", "wait 4", "tap icon_event_chara_02.png", "wait 1", "tap EnterBtn", "wait 2", "tree"));
			Assert.Contains("Scene: EventMyPageScene", output);
			Assert.Contains("イベント開催中：恋の探偵ラウンド", output);
			Assert.Contains("Scene: EpisodeDownloadScene", output);
			Assert.Contains("Scene: EventRoundRequestScene", output);
			Assert.Contains("第1ラウンド 出会い", output);
			// The round request's button continues the story into the chara selection, read from the event episode's SQLite file.
			Assert.Contains("Scene: EventStorySelectionCharaScene", output);
			Assert.Contains("CharaIcon texture=icon_event_chara_01.png", output);
			Assert.Contains("ClearedIcon texture=icon_event_chara_cleared.png", output);
			Assert.Contains("刑事ルートに進みます", output);
		}
	}

	[Fact]
	public void RankingButtonShowsTheRankingAndItsBonusTab()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap EventMyPageButton", "wait 5", "tap Ranking", "wait 4", "tree", "tap RankingBonusTabOff", "wait 3", "tree"));
			Assert.Contains("Scene: EventRankingScene", output);
			Assert.Contains("UserNameLabel label=\"ライバルさん\"", output);
			Assert.Contains("PullDownLabel label=\"1位～100位\"", output);
			Assert.Contains("BonusGiveDateLabel label=\"特典付与日時：12/21 12:00\"", output);
			Assert.Contains("BodyLabel label=\"限定男ファイル\"", output);
		}
	}

	[Fact]
	public void APlayerNotEnteredGetsTheEntryPopupAndItsButtonEnters()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "event_entry_status_api.php.json"), json => json["event_entry_status"] = false)))
		{
			string output = run.Play(Route.FromMyPage("tap EventMyPageButton", "wait 4", "tree", "tap CheckButton", "wait 6"));
			Assert.Contains("CampaignBackground texture=bg_event_0_entry_popup.png", output);
			Assert.Contains("Scene: EventMyPageScene", output);
		}
	}

	// The appeal clears the mission's hurdle: the clear popup's OK plays the clear animation, and the story goes on
	// (to the event story end's chara selection, after its episode download).
	[Fact]
	public void TheMotedoMissionLeadsToTheAppealTimeAndItsResult()
	{
		using (GameRun run = StoryTypes("EventMotedoMission"))
		{
			Route.Edit(Path.Combine(run.ServerData, "event_appeal_time_end_api.php.json"), json => json["event_hurdle_clear_flag"] = true);
			string output = run.Play(Route.FromMyPage("tap EventMyPageButton", "wait 5", "tap StartButton", "wait 3", "tree",
				"tap AppealTimeButton", "wait 4", "tap button_event_appealtime_start.png", "wait 6", "tree",
				"tap button_event_appealtime_choice_a.png", "wait 5", "tap AppealTimeImage/Button", "wait 3", "tree", "tap OKButton", "wait 5"));
			Assert.Contains("Scene: EventMotedoMissionScene", output);
			Assert.Contains("RequiredEventMotedoScoreLabel label=\"1,500\"", output);
			Assert.Contains("DiffEventMotedoScoreLabel label=\"300\"", output);
			Assert.Contains("Scene: EventAppealTimeBaseScene", output);
			Assert.Contains("Label label=\"星空のプラネタリウム\"", output);
			Assert.Contains("Label label=\"最高の夜になりそうだね\"", output);
			// The 15 second timer counts down once the start animation has ended.
			Assert.Contains("Label1 label=\"1", output);
			Assert.DoesNotContain("Label1 label=\"15.\"", output);
			Assert.Contains("Label label=\"1,230\"", output);
			Assert.Contains("Scene: EpisodeDownloadScene", output.Substring(output.IndexOf("Scene: EventAppealTimeBaseScene")));
		}
	}

	// A first event appeal (event_reg_step under 10) is the tutorial: its start button, tapped through the tutorial, waits for the
	// choices, then the time limit is explained (Popup2_1).
	[Fact]
	public void ATutorialAppealExplainsTheTimeLimitOnceTheChoicesComeIn()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "event_appeal_time_start_api.php.json"), json => json["event_reg_step"] = 0)))
		{
			string output = run.Play(Route.FromMyPage("tap EventMyPageButton", "wait 5", "tap AppealTimeButton", "wait 4", "tap OKButton", "wait 1",
				"tap ProxyButton", "wait 6", "tree"));
			Assert.Contains("新機能①", output);
		}
	}

	[Fact]
	public void AnAppealQuestionWithoutFourChoicesShowsTheErrorPopupAndGoesBackToTop()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "event_appeal_time_start_api.php.json"), json => json["event_choice"].AsArray().RemoveAt(3))))
		{
			string output = run.Play(Route.FromMyPage("tap EventMyPageButton", "wait 5", "tap AppealTimeButton", "wait 4", "tree", "tap PositiveButton", "wait 2"));
			Assert.Contains("アピール情報の取得に失敗しました\\nTOPページに戻ります", output);
			Assert.Contains("Scene: StartScene", output.Substring(output.IndexOf("Scene: EventAppealTimeBaseScene")));
		}
	}

	[Fact]
	public void ManyCharaSelectionShowsTheEventRoutes()
	{
		using (GameRun run = StoryTypes("EventStorySelectionManyChara"))
		{
			string output = run.Play(FromEventStart("tree"));
			Assert.Contains("Scene: EventStorySelectionManyCharaScene", output);
			Assert.Contains("CharaIcon texture=icon_event_chara_02.png", output);
			Assert.Contains("BackToPrologueButton texture=icon_event_chara_03.png", output);
		}
	}

	[Fact]
	public void DoubtPartInfoLeadsToTheResultJudge()
	{
		using (GameRun run = StoryTypes("EventDoubtPartInfo", "EventResultJudge"))
		{
			string output = run.Play(FromEventStart("tree", "tap GoDoubtButton", "wait 4", "tree"));
			Assert.Contains("Scene: EventDoubtPartInfoScene", output);
			Assert.Contains("AllowableMissCount label=\"[b]3[/b]\"", output);
			Assert.Contains("Scene: EventResultJudgeScene", output);
			Assert.Contains("ClearConditionLabel label=\"3回以下\"", output);
			Assert.Contains("MissCountLabel label=\"1回\"", output);
		}
	}

	[Fact]
	public void EndSelectLeadsToTheAchievement()
	{
		using (GameRun run = StoryTypes("EventEndSelect", "EventAchievement"))
		{
			string output = run.Play(FromEventStart("tree", "tap ProceedButton", "wait 5", "tree"));
			Assert.Contains("Scene: EventEndSelectScene", output);
			Assert.Contains("RequireMotedoLabel label=\"1,000\"", output);
			Assert.Contains("Scene: EventAchievementScene", output);
			Assert.Contains("RankHeart texture=rank_a.png", output);
			Assert.Contains("OtokoFilePointLabel label=\"[b]150　\"", output);
		}
	}

	[Fact]
	public void AReplySayingTheEventClosedMovesToTheEventFinish()
	{
		using (GameRun run = Route.AtMyPage(dir => Route.Edit(Path.Combine(dir, "event_ranking_api.php.json"), json => json["event_open_flag"] = false)))
		{
			string output = run.Play(Route.FromMyPage("tap EventMyPageButton", "wait 5", "tap Ranking", "wait 4", "tree"));
			Assert.Contains("Scene: EventFinishScene", output);
			Assert.Contains("12月31日 23:59をもって", output);
		}
	}

	// An empty result judge reply: the result judge shows without its counts, and its next button goes on with the story.
	[Fact]
	public void AnEmptyResultJudgeReplyShowsTheResultJudgeWithoutItsCounts()
	{
		using (GameRun run = StoryTypes("EventDoubtPartInfo", "EventResultJudge"))
		{
			File.WriteAllText(Path.Combine(run.ServerData, "event_result_judge_api.php.json"), "{}");
			string output = run.Play(FromEventStart("tap GoDoubtButton", "wait 5", "tree", "tap NextButton", "wait 2"));
			string fromResultJudge = output.Substring(output.IndexOf("Scene: EventResultJudgeScene"));
			Assert.Contains("ClearConditionLabel label=\"\"", fromResultJudge);
			Assert.DoesNotContain("MissCountLabel", fromResultJudge);
			Assert.DoesNotContain("Exception", fromResultJudge);
			Assert.Contains("Next Scene:EventResultJudge", fromResultJudge);
		}
	}
}
