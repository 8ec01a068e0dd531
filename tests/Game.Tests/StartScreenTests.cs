/*
 * Drives the start screen with GameRun command scripts and reads the printed tree for the policy,
 * transfer-ID and download prompts, and checks that an agreement lasts past one Play.
 */
using Xunit;

// The start screen (policy popup, transfer-ID popup, start).
public class StartScreenTests
{
	[Fact]
	public void PolicyReadAndAgreedShowsTheTransferIdThenStartAsksForTheDownload()
	{
		using (GameRun run = new GameRun())
		{
			string output = run.Play("wait 4", "tap button_popup_policy_read", "wait 1", "tree", "tap button_popup_policy_agree_small", "wait 1", "tree",
				"tap CloseButton", "wait 1", "tap Background", "wait 1", "tree");
			Assert.Contains("PolicyDetailLabel label=\"利用規約（スタンドイン）", output);
			Assert.Contains("TransferIdLabel label=\"TR-0001\"", output);
			Assert.Contains("ゲームデータを取得します", output);
		}
	}

	[Fact]
	public void AgreedPolicyIsNotAskedAgainButAnUncheckedTransferIdIs()
	{
		using (GameRun run = new GameRun())
		{
			// The second Play on this same GameRun must see this agreement, so the policy button's
			// absence below shows it was kept.
			run.Play("wait 4", "tap button_popup_policy_agree_small", "wait 1");
			string output = run.Play("wait 4", "tree");
			Assert.DoesNotContain("button_popup_policy_agree_small", output);
			Assert.Contains("TransferIdLabel label=\"TR-0001\"", output);
		}
	}
}
