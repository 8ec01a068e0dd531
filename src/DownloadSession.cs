/// <summary>
/// Session download state: next scene, last-update values and an initial-download flag.
/// </summary>
public class DownloadSession
{
    public string NextSceneName { get; set; }

    public long LastUpdate { get; set; }

    public long JudgeLastUpdate { get; set; }

	public bool IsInitDownload { get; set; }
}
