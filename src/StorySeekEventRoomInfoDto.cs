/// <summary>
/// m_room_info of a story seek event room.
/// </summary>
public class StorySeekEventRoomInfoDto
{
	/// <summary>
	/// 1-based display position of the first angle.
	/// </summary>
	public int StartPosition { get; set; }
	public bool IsLoop { get; set; }
}
