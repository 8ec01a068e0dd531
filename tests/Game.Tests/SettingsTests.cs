/*
 * Plays help and settings routes from my page and checks the dumped output. Two tests play their
 * run twice from the first start. The second play sees the server data and stored settings left by
 * the first, which the switch test relies on. Trees are split, or the output is cut at a scene
 * marker, so an assertion only looks at the part it is about.
 */
using Xunit;

// Help and settings; the BGM and SE switches are kept across a restart (the help screen offers no vibration switch);
// the transfer ID, the empty or own transfer ID refused and a typed one transferred, the web pages, the name (profile) popup, and the story menu's
// profile and how-to-play pages.
public class SettingsTests
{
	[Fact]
	public void TheBgmAndSeSwitchesAreKeptAcrossARestart()
	{
		using (GameRun run = Route.AtMyPage())
		{
			// The same button name is tapped twice; the second play expects no invalid_off sprite
			// left, so the two taps are expected to switch two settings off.
			string first = run.Play(Route.FromMyPage("tap HelpButton", "wait 4", "tree", "tap button_help_bgmse", "wait 2",
				"tap button_story_setting_invalid_off", "wait 1", "tap button_story_setting_invalid_off", "wait 1"));
			Assert.Contains("Scene: HelpAndSettingScene", first);
			Assert.Contains("Button sprite=button_help_transfer", first);

			// Replays the start route, so the switches shown here are the ones kept from the first
			// play.
			string second = run.Play(Route.FromMyPage("tap HelpButton", "wait 4", "tap button_help_bgmse", "wait 2", "tree"));
			Assert.Contains("SetButton sprite=button_story_setting_valid_off", second);
			Assert.Contains("SetButton sprite=button_story_setting_invalid_on", second);
			Assert.DoesNotContain("SetButton sprite=button_story_setting_valid_on", second);
			Assert.DoesNotContain("SetButton sprite=button_story_setting_invalid_off", second);
		}
	}

	[Fact]
	public void TheHelpScreenShowsTheTransferIdRefusesAnEmptyOrOwnOneTransfersATypedOneAndOpensItsPages()
	{
		using (GameRun run = Route.AtMyPage())
		{
			// Taps the transfer button with nothing typed on the input tab, then opens each help
			// page and the name popup, then the story menu's pages.
			string output = run.Play(Route.FromMyPage("tap HelpButton", "wait 4",
				"tap button_help_transfer", "wait 2", "tree", "tap button_help_transfer_id_input_tab_off", "wait 1", "tap button_help_transfer_data", "wait 1", "tree",
				"tap OKButton", "wait 1", "tap button_help_faq", "wait 2", "tap button_popup_close", "wait 1",
				"tap button_help_howtoplay", "wait 2", "tap button_popup_close", "wait 1", "tap button_help_inquiry", "wait 2", "tap button_popup_close", "wait 1",
				"tap button_help_nameedit", "wait 2", "tree", "tap button_popup_close", "wait 1",
				"tap MypageButton", "wait 4", "tap StartButton", "wait 3", "tap button_saveslot_start", "wait 6",
				"tap MobileMenuButton", "wait 1", "tap CharaProfileIcon", "wait 2", "tap button_popup_close", "wait 1",
				"tap MobileMenuButton", "wait 1", "tap HowToPlayIcon", "wait 2"));
			Assert.Contains("TransferIdLabel label=\"TR-0001\"", output);
			Assert.Contains("引継ぎIDが入力されていません", output);
			Assert.Contains("help_faq_ggl.html?dlap_uid=dTAwMDE&pf=OQ&pj=MA OK", output);
			Assert.Contains("help_howtoplay_ggl.html?dlap_uid=dTAwMDE&pf=OQ&pj=MA OK", output);
			Assert.Contains("cgi-bin/view_inquire.cgi?ada=", output);
			// None of the web pages opened here may answer Not Found.
			Assert.DoesNotContain("Not Found", output);
			Assert.Contains("LastNameInput label=\"山田\"", output);
			Assert.Contains("chara_profile.php?dlap_uid=dTAwMDE&pf=OQ&pj=MA OK", output);
			Assert.Contains("storyhelp_howtoplay_ggl.html?dlap_uid=dTAwMDE&pf=OQ&pj=MA OK", output);

			// Types the player's own ID, as shown by the label checked above, which is refused;
			// then another ID, which is confirmed and completed.
			string transfer = run.Play(Route.FromMyPage("tap HelpButton", "wait 4",
				"tap button_help_transfer", "wait 2", "tap button_help_transfer_id_input_tab_off", "wait 1", "type InputTransferIdLabel TR-0001",
				"tap button_help_transfer_data", "wait 1", "tree", "tap OKButton", "wait 1",
				"tap button_help_transfer", "wait 2", "tap button_help_transfer_id_input_tab_off", "wait 1", "type InputTransferIdLabel TR-0002",
				"tap button_help_transfer_data", "wait 1", "tree", "tap button_popup_yes", "wait 2", "tree", "tap CloseButton", "wait 4"));
			Assert.Contains("データ引継ぎに失敗しました", transfer);
			Assert.Contains("データを引継ぎます", transfer);
			Assert.Contains("Text label=\"データ引継ぎが\\n完了しました\"", transfer);
			// Cut at the help scene so the start scene reached before my page does not count;
			// closing the completion moves to the start scene.
			Assert.Contains("Scene: StartScene", transfer.Substring(transfer.IndexOf("Scene: HelpAndSettingScene")));
		}
	}

	// A help page turns the back key off while it is open; closing it turns the key on again.
	[Fact]
	public void TheBackKeyWorksAgainAfterAHelpPageIsClosed()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string output = run.Play(Route.FromMyPage("tap HelpButton", "wait 4", "tap button_help_faq", "wait 2", "back", "wait 1", "tree",
				"tap button_popup_close", "wait 1", "back", "wait 1", "tree"));
			// The assertion expects each tree dump to begin with a DoubtStart line: the text
			// before the first tree, then one part per tree.
			string[] trees = output.Split("\nDoubtStart\n");
			Assert.Equal(3, trees.Length);
			// With the page open, the back key shows no popup; once the page is closed, back
			// brings up the back key popup.
			Assert.DoesNotContain("BackKeyPopup", trees[1]);
			Assert.Contains("BackKeyPopup", trees[2]);
		}
	}
}
