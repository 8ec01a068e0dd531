/*
 * Turns the episode download-list response into DownloadResource entries, each placed under the
 * persistent directory in the folder for the current session episode. It returns null for a null
 * or empty response, or when reading download_file throws.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EpisodeDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>> {
    public EpisodeDownloadListDao(System.Action<IList<DownloadResource>> callback)
        : base(callback, null) {}

    protected override IVFCgi Cgi { get { return WebCgi.EpisodeDownloadList; } }

    protected override IList<DownloadResource> GetResult(VFJsonDictionary result) {
        IList<DownloadResource> list = new List<DownloadResource>();

        VFJsonDictionary downloadFileList = null;
        if (result == null || result.Count == 0) {
            return null;
        }
        // Any exception from reading download_file is caught and reported as a null result, the
        // same as an empty response.
        try {
            downloadFileList = result.GetJsonDic(JsonKey.download_file);
        } catch {
            return null;
        }
        // Iterates Keys rather than SortedKeys, so entries follow the dictionary's own order.
        // Entries for which GetJsonDic returns null are skipped.
        foreach (string key in downloadFileList.Keys) {
            VFJsonDictionary v = downloadFileList.GetJsonDic(key);
            if (v == null) {
                continue;
            }
            list.Add(this.CreateDownloadResource(v));
        }

        return list;
    }

    /// <summary>
    /// The folder is taken from SessionManager.Story.EpisodeId at the moment this runs, so the
    /// episode id has to be set beforehand. A missing file_version becomes 0.
    /// </summary>
    private DownloadResource CreateDownloadResource(VFJsonDictionary json) {
        return new DownloadResource(json.GetString(JsonKey.file_name, string.Empty),
            VFDownloadDirectory.Persistent,
            SrcServer.GetEpisodeDirectory(SessionManager.Story.EpisodeId),
            json.GetInt(JsonKey.file_version, 0));
    }


    private enum JsonKey {
        // 【download_file】
        download_file,
        // download_fileが配列を含んだ連想配列のためにファイル名とバージョンを取得できるようにkeyを設定
        // ファイル名
        file_name,
        // ファイルバージョン
        file_version,
    }
}
