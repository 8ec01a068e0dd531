using LANNEZO.Core;

/// <summary>
/// A story selection (m_story_selection): the question and its background.
/// </summary>
public class StorySelectionDto
{
	public int StorySelectionId { get; set; }
	public IVFMessage Question { get; set; }
	/// <summary>
	/// Background texture; null when the row names none.
	/// </summary>
	public IVFTexture BgFileName { get; set; }
	public string SwfFileName { get; set; }
}
