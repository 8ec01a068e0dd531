using System.Collections.Generic;

/// <summary>
/// One row of m_forward_object: an object of a close-up in a story seek event room.
/// </summary>
public class StorySeekEventForwardObjectDto : IStorySeekEventObjectDto
{
	public int mForwardObjectId { get; set; }
	public int ForwardGroupId { get; set; }
	public StorySeekEvent.ObjectType ObjectType { get; set; }
	public string TextureName { get; set; }
	public int EvidenceId { get; set; }
	public string ObjectName { get; set; }
	public int Depth { get; set; }
	public float PositionX { get; set; }
	public float PositionY { get; set; }
	public float Rotation { get; set; }
	public bool IsTakeOut { get; set; }
	/// <summary>
	/// The object's messages, set by the scene after the message query.
	/// </summary>
	public List<StorySeekEventMessageDto> MessageDtoList { get; set; }
}
