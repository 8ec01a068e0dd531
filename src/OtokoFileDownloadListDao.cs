/*
 * Reads the download_file dictionary of the response and maps each nested entry to a
 * DownloadResource. Each resource combines the file name and version number with the Persistent
 * download directory and SrcServer.Init. A missing download_file yields an empty list, and entries
 * that GetJsonDic returns as null are skipped.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class OtokoFileDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>>
{
    public OtokoFileDownloadListDao(Action<IList<DownloadResource>> callback)
        : base(callback, null)
    {
    }

    protected override IVFCgi Cgi { get { return WebCgi.OtokoFileDownloadList; } }

    protected override IList<DownloadResource> GetResult(VFJsonDictionary result)
    {
        List<DownloadResource> resourceList = new List<DownloadResource>();

        var resourceDic = result.GetJsonDic(JsonKey.download_file);
        // An absent download_file gives an empty list, never null.
        if (resourceDic == null)
        {
            return resourceList;
        }
        // Resources appear in the order Keys yields them.
        foreach (var key in resourceDic.Keys)
        {
            var value = resourceDic.GetJsonDic(key);
            // Values that are not nested dictionaries come back null and are skipped, so the list
            // can be shorter than the key count.
            if (value == null)
            {
                continue;
            }
            resourceList.Add(this.CreateDownloadResource(value));
        }

        return resourceList;
    }

    private DownloadResource CreateDownloadResource(VFJsonDictionary json)
    {
        // file_version is passed as the last constructor argument alongside the name.
        return new DownloadResource(
            json.GetString(JsonKey.file_name),
            VFDownloadDirectory.Persistent,
            SrcServer.Init,
            json.GetInt(JsonKey.file_version)
            );
    }


    private enum JsonKey
    {
        download_file, // ダウンロードファイル
        file_name, //　ファイル名
        file_version, //　ファイル更新番号
    }
}
