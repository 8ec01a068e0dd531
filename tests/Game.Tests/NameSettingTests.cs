using Xunit;

// Name setting for a new player (an empty name refused, a random one offered, a typed one confirmed and sent), then the prologue story
// and the my page it leads to.
public class NameSettingTests
{
	[Fact]
	public void EmptyNameIsRefusedThenATypedNameIsConfirmedAndTheStoryLeadsToTheMyPage()
	{
		using (GameRun run = new GameRun())
		{
			string output = run.Play("wait 4", "tap button_popup_policy_agree_small", "wait 1", "tap CloseButton", "wait 1", "tap Background", "wait 1",
				"tap OKButton", "wait 8", "tap OKButton", "wait 1", "tree", "tap button_popup_close", "wait 1",
				"type LastNameInput 佐藤", "tap OKButton", "wait 1", "tree", "tap button_popup_close", "wait 1",
				"tap RandomButton", "wait 1", "tap OKButton", "wait 1", "tree", "tap button_popup_no", "wait 1",
				"type LastNameInput 佐藤", "type LastNameInput#2 ひより", "tap OKButton", "wait 1", "tree", "tap button_popup_yes", "wait 4",
				"tap StoryWindow", "wait 1", "tap StoryWindow", "wait 1", "tap StoryWindow", "wait 1", "tap StoryWindow", "wait 1", "tap StoryWindow", "wait 4", "tree");
			Assert.Contains("名字が入力されていません", output);
			Assert.Contains("名前が入力されていません", output);
			Assert.Contains("この名前でよろしいですか？", output);
			Assert.Contains("Label label=\"[e3007e] 佐藤 ひより [-][/b]\"", output);
			Assert.Contains("Scene: Story", output);
			Assert.Contains("Scene: MyPageScene", output);
			Assert.Contains("PlayerNameLabel label=\"[b]山田花子さん[/b]\"", output);
		}
	}
}
