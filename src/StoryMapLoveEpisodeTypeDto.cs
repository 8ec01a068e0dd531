/*
 * Holds one love episode type's ids, name and release flag, together with two DlTexture values and
 * its list of episodes.
 */
using System.Collections.Generic;

public class StoryMapLoveEpisodeTypeDto
{
	public int EpisodeId { get; set; }

	public int EpisodeTypeId { get; set; }

	public string EpisodeName { get; set; }

	public bool ReleaseFlag { get; set; }

	public DlTexture UnreleasedFileName { get; set; }

	public DlTexture ReleasedFileName { get; set; }

	public IList<StoryMapLoveEpisodeDto> EpisodeDtoList { get; set; }
}
