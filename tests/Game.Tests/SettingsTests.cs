using Xunit;

// Job 14: help and settings; the BGM switch is kept across a restart.
public class SettingsTests
{
	[Fact]
	public void TheBgmSwitchIsKeptAcrossARestart()
	{
		using (GameRun run = Route.AtMyPage())
		{
			string first = run.Play(Route.FromMyPage("tap HelpButton", "wait 4", "tree", "tap button_help_bgmse", "wait 2", "tap button_story_setting_invalid_off", "wait 1"));
			Assert.Contains("Scene: HelpAndSettingScene", first);
			Assert.Contains("Button sprite=button_help_transfer", first);

			string second = run.Play(Route.FromMyPage("tap HelpButton", "wait 4", "tap button_help_bgmse", "wait 2", "tree"));
			Assert.Contains("SetButton sprite=button_story_setting_valid_off", second);
			Assert.Contains("SetButton sprite=button_story_setting_invalid_on", second);
		}
	}

}
