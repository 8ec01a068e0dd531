using LANNEZO.Core;

/// <summary>
/// One talk (chat partner) of the season two story chat, a row of m_story_chat_talk.
/// </summary>
public class DoubtTwoStoryChatTalkDto
{
	public int TalkId { get; set; }
	public string FriendName { get; set; }
	public IVFTexture FriendIcon { get; set; }
	/// <summary>
	/// Unread badge number of the talk.
	/// </summary>
	public int UnReadNumber { get; set; }
	/// <summary>
	/// True while the talk has posts that the search part replays.
	/// </summary>
	public bool HasUnreadPost { get; set; }
}
