using LANNEZO.Core;

/// <summary>
/// One post of a story SNS timeline (m_story_sns_post).
/// </summary>
public class StorySnsPostDto
{
	/// <summary>
	/// The linked timeline id (may be null) and the post id are fixed at construction.
	/// </summary>
	public StorySnsPostDto(int? timelineId, int postId)
	{
		TimelineId = timelineId;
		PostId = postId;
	}

	public int? TimelineId { get; private set; }
	public int PostId { get; private set; }
	public string Title { get; set; }
	public int PostType { get; set; }
	public IVFTexture Icon { get; set; }
	/// <summary>
	/// Post date and location joined by "・", or whichever of them is given.
	/// </summary>
	public string DateLocation { get; set; }
	public string Body { get; set; }
	public IVFTexture ImageThumbnail { get; set; }
	public int CommentCount { get; set; }
	/// <summary>
	/// Search effect set of the post; 0 for none.
	/// </summary>
	public int EffectSetId { get; set; }
	/// <summary>
	/// 0 plays the effect when the post is shown, 1 when it is tapped.
	/// </summary>
	public int TriggerType { get; set; }
	/// <summary>
	/// The full-size picture; null when the post has none.
	/// </summary>
	public ZoomImageDto ZoomImage { get; set; }
}
