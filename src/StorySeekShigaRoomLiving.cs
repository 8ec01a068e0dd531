using LANNEZO.Core;

/// <summary>
/// Story seek room ShigaRoomLiving. Its objects and lines are not in the code, so it shows only its background.
/// </summary>
public static class StorySeekShigaRoomLiving {
	public static StorySeekRoomDto Create() {
		return StorySeekBlankRoom.Create(new DlTexture("storyseek_shigaroomliving_background.png"));
	}
}
