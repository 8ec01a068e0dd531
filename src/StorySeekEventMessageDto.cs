/// <summary>
/// One message row of a story seek event object (m_home_object_message or m_forward_object_message).
/// </summary>
public class StorySeekEventMessageDto
{
	public int mObjectId { get; set; }
	public string Body { get; set; }
	public int SortNumber { get; set; }
	public string CharaName { get; set; }
	public string LwfFileName { get; set; }
}
