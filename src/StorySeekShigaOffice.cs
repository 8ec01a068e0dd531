using LANNEZO.Core;

/// <summary>
/// Story seek room ShigaOffice. Its objects and lines are not in the code, so it shows only its background.
/// </summary>
public static class StorySeekShigaOffice {
	public static StorySeekRoomDto Create() {
		return StorySeekBlankRoom.Create(new DlTexture("storyseek_shigaoffice_background.png"));
	}
}
