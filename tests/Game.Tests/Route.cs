using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

// The routes and server-data edits the tests share.
static class Route
{
	// A player past the tutorial (reg_step 200) lands on my page; the login bonus popup is left out.
	public static GameRun AtMyPage(Action<string> edit = null)
	{
		return new GameRun(dir => {
			RegStep(dir, 200);
			Edit(Path.Combine(dir, "mypage_api.php.json"), json => json.AsObject().Remove("popup_display_list"));
			if (edit != null) edit(dir);
		});
	}

	static readonly string[] ToMyPage = { "wait 4", "tap button_popup_policy_agree_small", "wait 1", "tap Background", "wait 1", "tap OKButton", "wait 12", "tap CloseButton", "wait 1" };

	// From the first start of an AtMyPage run to my page, then the given commands.
	public static string[] FromMyPage(params string[] commands)
	{
		return Concat(ToMyPage, commands);
	}

	// Sets the player's reg_step in the test's copy of the top API.
	public static void RegStep(string dir, int regStep)
	{
		Edit(Path.Combine(dir, "top_api.php.json"), json => json["reg_step"] = regStep);
	}

	public static void Edit(string file, Action<JsonNode> edit)
	{
		JsonNode json = JsonNode.Parse(File.ReadAllText(file));
		edit(json);
		File.WriteAllText(file, json.ToJsonString());
	}

	public static string[] Concat(string[] first, params string[] rest)
	{
		return first.Concat(rest).ToArray();
	}
}
