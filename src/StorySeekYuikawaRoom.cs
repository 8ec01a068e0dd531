using LANNEZO.Core;

/// <summary>
/// Story seek room YuikawaRoom. Its objects and lines are not in the code, so it shows only its background.
/// </summary>
public static class StorySeekYuikawaRoom {
	public static StorySeekRoomDto Create() {
		return StorySeekBlankRoom.Create(new DlTexture("storyseek_yuikawaroom_background.png"));
	}
}
