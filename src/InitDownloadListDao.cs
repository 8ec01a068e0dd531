/*
 * Turns the download_file dictionary in the response into DownloadResource entries, all saved to
 * the persistent download directory. The source server for each entry is chosen from the current
 * season in the session.
 */
using System;
using System.Collections.Generic;

/**
 * <summary>
 * InitのアセットバンドルをダウンロードするAPI
 * </summary>
 */
public class InitDownloadListDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<IList<DownloadResource>>
{
    public InitDownloadListDao(Action<IList<DownloadResource>> callback)
        : base(callback, null)
    { }

    protected override LANNEZO.Core.IVFCgi Cgi
    {
        get
        {
            return WebCgi.DownloadList;
        }
    }

    private enum JsonKey
    {
        download_file,
        file_name,
        file_version,
    }

    protected override IList<DownloadResource> GetResult(LANNEZO.Core.VFJsonDictionary result)
    {
        IList<DownloadResource> ret = new List<DownloadResource>();

        LANNEZO.Core.VFJsonDictionary dic = null;

        // An absent or empty response, or any exception while reading download_file, returns null
        // instead of an empty list; the bare catch swallows every exception type from that read.
        if (result == null || result.Count == 0)
        {
            return null;
        }

        try
        {
            dic = result.GetJsonDic(JsonKey.download_file);
        }
        catch
        {
            return null;
        }

        // Entries that are not dictionaries are skipped, and the order follows the Keys
        // enumeration.
        foreach (string key in dic.Keys)
        {
            LANNEZO.Core.VFJsonDictionary json = dic.GetJsonDic(key);
            if (json == null)
            {
                continue;
            }

            ret.Add(CreateDownloadResource(json));

        }

        return ret;
    }

    private DownloadResource CreateDownloadResource(LANNEZO.Core.VFJsonDictionary json)
    {
        // The season is read from the session for each entry, so it must be set before this
        // response is parsed. SeasonId.Judge selects SrcServer.Judge and every other season
        // selects SrcServer.Init; the file name and version come from the entry either way.
        if (SessionManager.Story.SeasonId == SeasonId.Judge)
        {
            return new DownloadResource(
                            json.GetString(JsonKey.file_name),
                            LANNEZO.Core.VFDownloadDirectory.Persistent,
                            SrcServer.Judge,
                            json.GetInt(JsonKey.file_version));
        }
        else
        { 
            return new DownloadResource(
                            json.GetString(JsonKey.file_name),
                            LANNEZO.Core.VFDownloadDirectory.Persistent,
                            SrcServer.Init,
                            json.GetInt(JsonKey.file_version));       
        }
    }
}
