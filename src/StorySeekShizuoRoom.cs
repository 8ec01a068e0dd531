using LANNEZO.Core;

/// <summary>
/// Story seek room ShizuoRoom. Its objects and lines are not in the code, so it shows only its background.
/// </summary>
public static class StorySeekShizuoRoom {
	public static StorySeekRoomDto Create() {
		return StorySeekBlankRoom.Create(new DlTexture("storyseek_shizuoroom_background.png"));
	}
}
