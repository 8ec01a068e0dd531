using LANNEZO.Core;

/// <summary>
/// One character to choose in a character selection (m_story_selection_chara_choice).
/// </summary>
public class StorySelectionCharaChoiceDto
{
	public int SelectionCharaChoiceId { get; set; }
	public IVFTexture ImageFileName { get; set; }
	public IVFTexture SuspicionImageFileName { get; set; }
	public IVFTexture IconFileName { get; set; }
	public int SortNumber { get; set; }
}
