using LANNEZO.Core;

/// <summary>
/// Story seek room ShigaRoomKitchen. Its objects and lines are not in the code, so it shows only its background.
/// </summary>
public static class StorySeekShigaRoomKitchen {
	public static StorySeekRoomDto Create() {
		return StorySeekBlankRoom.Create(new DlTexture("storyseek_shigaroomkitchen_background.png"));
	}
}
