using LANNEZO.Core;

/// <summary>
/// One comment on a story SNS post (m_story_sns_comment).
/// </summary>
public class StorySnsCommentDto
{
	/// <summary>
	/// The linked timeline id is fixed at construction and may be null.
	/// </summary>
	public StorySnsCommentDto(int? timelineId)
	{
		TimelineId = timelineId;
	}

	public int? TimelineId { get; private set; }
	public string Name { get; set; }
	public IVFTexture Icon { get; set; }
	public string Body { get; set; }
	public string Date { get; set; }
	public int EffectSetId { get; set; }
}
