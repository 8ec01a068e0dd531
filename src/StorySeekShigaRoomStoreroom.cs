using LANNEZO.Core;

/// <summary>
/// Story seek room ShigaRoomStoreroom. Its objects and lines are not in the code, so it shows only its background.
/// </summary>
public static class StorySeekShigaRoomStoreroom {
	public static StorySeekRoomDto Create() {
		return StorySeekBlankRoom.Create(new DlTexture("storyseek_shigaroomstoreroom_background.png"));
	}
}
