/// <summary>
/// One chapter of a love part episode on the story map.
/// </summary>
public class StoryMapLoveChapterDto
{
	public int ChapterId { get; set; }
	public int Episodeid { get; set; }
	public int ChapterTypeId { get; set; }
	public string Name { get; set; }
	public int ChapterStatus { get; set; }
	/// <summary>
	/// First story of the chapter (first_m_story_id).
	/// </summary>
	public int OpeningStoryId { get; set; }
	public DlTexture IconFileName { get; set; }
	public DlTexture UnreleasedIconFileName { get; set; }
	public DlTexture ClearIconFileName { get; set; }
}
