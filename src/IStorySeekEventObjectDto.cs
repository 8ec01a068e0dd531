using System.Collections.Generic;

/// <summary>
/// What the story seek event builds an object from, whether it stands in the room (home) or in a
/// close-up (forward).
/// </summary>
public interface IStorySeekEventObjectDto
{
	string TextureName { get; }
	string ObjectName { get; }
	int Depth { get; }
	float PositionX { get; }
	float PositionY { get; }
	float Rotation { get; }
	int EvidenceId { get; }
	bool IsTakeOut { get; }
	List<StorySeekEventMessageDto> MessageDtoList { get; }
}
