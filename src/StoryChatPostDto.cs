using LANNEZO.Core;

/// <summary>
/// One post of a story chat talk (m_story_chat_post) and where it is laid out.
/// </summary>
public class StoryChatPostDto
{
	public StoryChatPostDto()
	{
	}

	/// <summary>
	/// Poster name; null for the player's own posts.
	/// </summary>
	public string Friend { get; set; }
	public IVFTexture FriendIcon { get; set; }
	public IVFMessage Text { get; set; }
	public IVFTexture Thumbnail { get; set; }
	public IVFTexture Stamp { get; set; }
	public IVFTexture Image { get; set; }
	public string PostDate { get; set; }
	public string PostTime { get; set; }
	/// <summary>
	/// Search effect set played for the post; 0 for none.
	/// </summary>
	public int EffectSetId { get; set; }
	public float WaitTime { get; set; }
	public float ReadTime { get; set; }
	public bool IsRead { get; set; }
	public bool IsDateDisplay { get; set; }

	public VFPosition LocalPos { get; set; }
	public int Height { get; set; }
	public float StartPositionY { get; set; }
}
