using LANNEZO.Core;

/// <summary>
/// A character selection (m_story_selection_chara): the heroine picture, the question and the
/// fade-in picture names.
/// </summary>
public class StorySelectionCharaDto
{
	public IVFTexture HeroineImageFileName { get; set; }
	public string Question { get; set; }
	public string FadeInImageFileNameTop { get; set; }
	public string FadeInImageFileNameBottom { get; set; }
}
