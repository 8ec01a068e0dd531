using System.IO;
using Xunit;

// Story chat list and detail, opened from the story's mobile menu.
public class StoryChatTests
{
	// A registered player short of the confirmation period: the start screen goes straight into the story.
	internal static GameRun StoryRun(string storyType = null, string seekRoom = null)
	{
		return new GameRun(dir =>
		{
			Route.RegStep(dir, 120);
			if (storyType != null)
			{
				Route.Edit(Path.Combine(dir, "story_start_api.php.json"), json =>
				{
					json["story_type_name"] = storyType;
					// Newer than the first-start download, so the episode zip is fetched before the scene.
					json["last_update"] = 2;
					if (seekRoom != null) json["story_seek_script_file_name"] = seekRoom;
				});
			}
		});
	}

	internal static readonly string[] ToStory =
	{
		"wait 3", "tap button_popup_policy_agree_small", "wait 1", "tap CloseButton", "wait 1",
		"tap Background", "wait 1", "tap OKButton", "wait 15",
	};

	[Fact]
	public void ChatListShowsTheTalkAndTheDetailShowsItsPosts()
	{
		using (GameRun run = StoryRun())
		{
			string output = run.Play(Route.Concat(ToStory,
				"tap MobileMenuButton", "wait 1", "tap StoryChatIcon", "wait 3", "tree",
				"tap FriendBack", "wait 3", "tree"));
			Assert.Contains("Scene: StoryChatTalkListScene", output);
			Assert.Contains("FriendNameLabel label=\"ユウト\"", output);
			Assert.Contains("Scene: StoryChatTalkDetailScene", output);
			Assert.Contains("Content label=\"うん、また行こう\"", output);
			Assert.Contains("HeaderLabel label=\"[b]ユウト[/b]\"", output);
		}

		// A chat story, its talk marked to be played through: the finished talk shows Complete, whose animation's end
		// goes on with the story (to my page, as the default story end says).
		using (GameRun run = StoryRun("StoryChat"))
		{
			run.StopServer();
			string sql = Path.Combine(run.ServerData, "zips/episode/1/ggl/episode_001.zip/story_001.sqlite.sql");
			File.WriteAllText(sql, File.ReadAllText(sql).Replace("'今日は楽しかったね', 0, 1, 1, 0);", "'今日は楽しかったね', 1, 1, 1, 0);"));
			run.StartServer();
			string output = run.Play(Route.Concat(ToStory, "tap FriendBack", "wait 3", "tree", "wait 6"));
			string detail = output.Substring(output.IndexOf("Scene: StoryChatTalkDetailScene"));
			Assert.Contains("Complete", detail);
			Assert.Contains("Scene: MyPageScene", detail);
		}
	}

	// With no talk in the data, the list opens empty.
	[Fact]
	public void ChatListOpensWithNoTalk()
	{
		using (GameRun run = StoryRun())
		{
			run.StopServer();
			string sql = Path.Combine(run.ServerData, "zips/episode/1/ggl/episode_001.zip/story_001.sqlite.sql");
			File.WriteAllText(sql, File.ReadAllText(sql).Replace("'今日は楽しかったね', 0, 1, 1, 0);", "'今日は楽しかったね', 0, 1, 1, 1);"));
			run.StartServer();
			string output = run.Play(Route.Concat(ToStory, "tap MobileMenuButton", "wait 1", "tap StoryChatIcon", "wait 3", "tree"));
			Assert.Contains("Scene: StoryChatTalkListScene", output);
			Assert.Contains("HeaderLabel label=\"[b]友達0人[/b]\"", output);
		}
	}
}
