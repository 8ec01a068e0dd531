using System.Collections.Generic;

/// <summary>
/// One row of m_home_object: an object of a story seek event room.
/// </summary>
public class StorySeekEventHomeObjectDto : IStorySeekEventObjectDto
{
	public int mHomeObjectId { get; set; }
	public int DisplayPosition { get; set; }
	public StorySeekEvent.ObjectType ObjectType { get; set; }
	public string TextureName { get; set; }
	public int EvidenceId { get; set; }
	public string ObjectName { get; set; }
	public int Depth { get; set; }
	public float PositionX { get; set; }
	public float PositionY { get; set; }
	public float Rotation { get; set; }
	public bool IsTakeOut { get; set; }
	public int ForwardGroupId { get; set; }
	/// <summary>
	/// The object's messages, set by the scene after the message query.
	/// </summary>
	public List<StorySeekEventMessageDto> MessageDtoList { get; set; }
}
