/*
 * Names a resource in the persistent download directory, optionally tagged with an episode id that
 * otherwise stays 0.
 */
using LANNEZO.Core;

public class DeleteResource : VFResource
{
    public DeleteResource(string name, int episodeId)
        : base(name, VFDownloadDirectory.Persistent, null)
    {
        EpisodeId = episodeId;
    }

    public DeleteResource(string name)
        : base(name, VFDownloadDirectory.Persistent, null)
    {
    }

    public int EpisodeId { get; private set; }    
}
