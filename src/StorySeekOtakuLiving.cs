using LANNEZO.Core;

/// <summary>
/// Story seek room OtakuLiving. Its objects and lines are not in the code, so it shows only its background.
/// </summary>
public static class StorySeekOtakuLiving {
	public static StorySeekRoomDto Create() {
		return StorySeekBlankRoom.Create(new DlTexture("storyseek_otakuliving_background.png"));
	}
}
