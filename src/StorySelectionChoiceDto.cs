using LANNEZO.Core;

/// <summary>
/// One answer of a story selection (m_story_selection_choice).
/// </summary>
public class StorySelectionChoiceDto
{
	public int StorySelectionChoiceId { get; set; }
	public int StorySelectionId { get; set; }
	public IVFMessage ChoiceText { get; set; }
	public string SwfFileName { get; set; }
	public string SeFileName { get; set; }
}
