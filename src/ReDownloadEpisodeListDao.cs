/*
 * Fetches the main story and event episode ids from WebCgi.ReDownloadList into a
 * ReDownloadListDto. A null or empty response gives null instead of a DTO.
 */
using System;

using LANNEZO.Core;

public class ReDownloadEpisodeListDao : AbstractVFHttpConnectDicDao<ReDownloadListDto> {
    public ReDownloadEpisodeListDao(Action<ReDownloadListDto> callback) : base(callback)
    {
    }
    protected override IVFCgi Cgi {
        get { return WebCgi.ReDownloadList; }
    }
    protected override ReDownloadListDto GetResult (VFJsonDictionary json)
    {
        if (json == null || json.Count == 0) {
            return null;
        }
        ReDownloadListDto redownload = new ReDownloadListDto();
        redownload.MainStoryEpisodeId	= json.GetInt (JsonKey.main_story_episode_id);
        redownload.EventEpisodeId		= json.GetInt (JsonKey.event_episode_id);
        return redownload;
    }
    private enum JsonKey {
        main_story_episode_id,
        event_episode_id,
    }
}
