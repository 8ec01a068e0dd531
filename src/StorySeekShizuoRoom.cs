using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// Story seek room ShizuoRoom: a single angle showing its background. The room's objects and
/// lines are not in the code, so the angle holds no items and no evidence is registered.
/// </summary>
public static class StorySeekShizuoRoom {
	private enum Depth {
		BgShizuoRoom,
	};

	/// <summary>
	/// Builds the RoomDto of the room.
	/// </summary>
	public static StorySeekRoomDto Create() {
		StorySeekRoomDto dto = new StorySeekRoomDto();

		dto.HomeDtoList = CreateHomeDtoList();
		dto.IsLoop = false;
		dto.StartIndex = 0;

		EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(new List<int>());

		return dto;
	}

	private static IList<StorySeekHomeAngleDto> CreateHomeDtoList() {
		IList<StorySeekHomeAngleDto> dtoList = new List<StorySeekHomeAngleDto>();

		dtoList.Add(CreateHomeFrontAngleDto());

		return dtoList;
	}

	private static StorySeekHomeAngleDto CreateHomeFrontAngleDto() {
		StorySeekHomeAngleDto dto = new StorySeekHomeAngleDto();

		dto.Texture = StorySeekShizuoRoomTexture.Background;
		dto.NameAndDepth = Depth.BgShizuoRoom;

		return dto;
	}
}
