/*
 * Turns the episode download-list response into DownloadResource entries, one per object under
 * download_file, each pointing at the persistent download folder. GetResult walks the keys and
 * hands each object to CreateDownloadResource. That method reads the file name and version and
 * picks the server directory from SessionManager.Story.EpisodeId, so that id must already hold the
 * current episode when the response is parsed.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// [API-0020] イベントエピソードダウンロードリスト.
/// </summary>
public class EventEpisodeDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>> {

    /// <summary>
    /// Jsonキー名.
    /// </summary>
    private enum JsonKey {
        download_file, // ダウンロードファイル
        file_name, // ファイル名
        file_version, // ファイルバージョン
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="callback">呼出元へのコールバック.</param>
    public EventEpisodeDownloadListDao(System.Action<IList<DownloadResource>> callback) : base(callback) {
    }

    /// <summary>
    /// 継承先で必ず動的ロードサーバーphp名を指定すること.
    /// </summary>
    protected override IVFCgi Cgi {
        get { return WebCgi.EventEpisodeDownloadList; }
    }

    /// <summary>
    /// 結果を返す.
    /// </summary>
    /// <param name="result">結果.</param>
    /// <returns>戻り値.</returns>
    protected override IList<DownloadResource> GetResult(VFJsonDictionary result) {
        List<DownloadResource> downloadResourceList = new List<DownloadResource>();
        VFJsonDictionary downloadFile = result.GetJsonDic(JsonKey.download_file);
        // A missing download_file yields an empty list rather than null, so callers can iterate
        // the result without a null check.
        if (downloadFile == null) {
            return downloadResourceList;
        }

        foreach (string key in downloadFile.Keys) {
            VFJsonDictionary json = downloadFile.GetJsonDic(key);
            if (json == null) {
                continue;
            }
            downloadResourceList.Add(CreateDownloadResource(json));
        }

        return downloadResourceList;
    }

    /// <summary>
    /// ダウンロードリソースの作成.
    /// </summary>
    /// <param name="json">JSON.</param>
    /// <returns>ダウンロードリソース</returns>
    private DownloadResource CreateDownloadResource(VFJsonDictionary json) {
        // The episode id comes from session state, not from the JSON, so every entry of one
        // response gets the same event directory.
        return new DownloadResource(
             json.GetString(JsonKey.file_name),             // ファイル名
             VFDownloadDirectory.Persistent,                // Dlフォルダタイプ
             SrcServer.GetEventDirectory(SessionManager.Story.EpisodeId),
             json.GetInt(JsonKey.file_version)              // ファイルバージョン
        );
    }
}
