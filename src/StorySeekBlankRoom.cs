using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// A story seek room whose objects and lines are not in the code: a single angle showing its
/// background, with no items and no evidence registered.
/// </summary>
public static class StorySeekBlankRoom {
	private enum Depth {
		Background,
	};

	/// <summary>
	/// Builds the RoomDto of a room showing only the given background.
	/// </summary>
	public static StorySeekRoomDto Create(IVFTexture background) {
		StorySeekHomeAngleDto angle = new StorySeekHomeAngleDto();
		angle.Texture = background;
		angle.NameAndDepth = Depth.Background;

		StorySeekRoomDto dto = new StorySeekRoomDto();
		dto.HomeDtoList = new List<StorySeekHomeAngleDto> { angle };
		dto.IsLoop = false;
		dto.StartIndex = 0;

		EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(new List<int>());

		return dto;
	}
}
