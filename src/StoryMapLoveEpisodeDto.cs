using System.Collections.Generic;

/// <summary>
/// One love part episode on the story map, with its pictures, buttons and chapters.
/// </summary>
public class StoryMapLoveEpisodeDto
{
	public int EpisodeId { get; set; }
	public int EpisodeTypeId { get; set; }
	public int EpisodeRateId { get; set; }
	public bool PurchaseFlag { get; set; }
	public int Price { get; set; }
	public string Name { get; set; }
	public DlTexture HeaderFileName { get; set; }
	public DlTexture ImageFileName { get; set; }
	public DlTexture FreeReadButtonFileName { get; set; }
	public DlTexture PayButtonFileName { get; set; }
	public DlTexture EpisodeDetailButtonFileName { get; set; }
	/// <summary>
	/// Name icon in the episode picker; an episode without it is left out of the picker.
	/// </summary>
	public DlTexture NameIconFileName { get; set; }
	public DlTexture ChapterLinkButtonFileName { get; set; }
	public DlTexture AlbumLinkButtonFileName { get; set; }
	public DlTexture OutlineLinkButtonFileName { get; set; }
	public IList<StoryMapLoveChapterDto> ChapterDtoList { get; set; }
}
