/*
 * Drives the game from the my page into the appeal time and checks the dumped scene trees: once
 * with the server's stored answers, for the question, a choice and the result, and once with the
 * start answer cut down to two choices, for the failure popup.
 */
using System.IO;
using Xunit;

// Appeal time (question, choice, result).
public class AppealTimeTests
{
	[Fact]
	public void AppealTimeAsksTheQuestionAndShowsTheResult()
	{
		using (GameRun run = Route.AtMyPage())
		{
			// The first tree dump comes after the start tap and the second after the result's
			// button, so one output holds both the question with its choices and the result.
			string output = run.Play(Route.FromMyPage("tap AppealTimeButton", "wait 4", "tap button_appealtime_start", "wait 8", "tree",
				"tap button_appealtime_choice_a_slice", "wait 10", "tap AppealTimeImage/Button", "wait 4", "tree"));
			Assert.Contains("Scene: AppealTimeBaseScene", output);
			Assert.Contains("Label label=\"デートに誘うなら？\"", output);
			Assert.Contains("Label label=\"遊園地\"", output);
			// The start animation has ended behind the built choices: its panel is gone and its end handler ran without error.
			Assert.DoesNotContain("AppealTimeStartAnimationPanel", output);
			Assert.DoesNotContain("予期せぬエラー", output);
			Assert.Contains("ResultObjects sprite=object_appealtime_result_success", output);
			Assert.Contains("Label label=\"いいね、行こう！\"", output);
			Assert.Contains("Label label=\"15\"", output);
		}
	}

	[Fact]
	public void AQuestionWithoutThreeChoicesGivesTheFailurePopup()
	{
		using (GameRun run = Route.AtMyPage(dir => {
			// Removing index 2 leaves only two choices, which the appeal time scene refuses with
			// its failure popup.
			Route.Edit(Path.Combine(dir, "appeal_time_start_api.php.json"), json => json["choice"].AsArray().RemoveAt(2));
		}))
		{
			string output = run.Play(Route.FromMyPage("tap AppealTimeButton", "wait 4", "tree"));
			Assert.Contains("Scene: AppealTimeBaseScene", output);
			Assert.Contains("アピール情報の取得に失敗しました", output);
		}
	}
}
