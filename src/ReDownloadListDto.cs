/// <summary>
/// Holds a main-story episode id and an event episode id together.
/// </summary>
public class ReDownloadListDto
{
    public int MainStoryEpisodeId { get; set; }
    public int EventEpisodeId { get; set; }
}
