/// <summary>
/// One still of the album: its thumbnail, its full picture and whether it is unlocked.
/// </summary>
public class AlbumStillDto
{
	public bool ClearFlag { get; set; }
	public string IconFileName { get; set; }
	public string DownloadFileName { get; set; }
}
