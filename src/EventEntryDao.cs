/*
 * Parses the event-entry check response. The entry flag is stored in SessionManager.Event and is
 * also the return value. The last-update time is copied to SessionManager.Download only when the
 * player has entered. Each entry under download_file becomes a VFTexture in the event info
 * directory. SessionManager.Event.TextureList is replaced by a new list on every parse, so
 * textures from an earlier response never carry over.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// [API-0022] イベントエントリー確認.
/// </summary>
public class EventEntryDao : AbstractVFHttpConnectDicDao<bool> {

    /// <summary>
    /// Jsonキー名.
    /// </summary>
    private enum JsonKey {
        result, // 結果 : 0.なし 1.あり
        event_entry_status, // イベントエントリーフラグ true:エントリー済み false:未エントリー
        event_last_update, // イベント最終更新日時(ms)
        download_file, // ダウンロードファイル
        file_name, // ファイル名
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    /// <param name="callback">呼出元へのコールバック.</param>
    public EventEntryDao(System.Action<bool> callback) : base(callback) {
    }

    /// <summary>
    /// 継承先で必ず動的ロードサーバーphp名を指定すること.
    /// </summary>
    protected override IVFCgi Cgi {
        get { return WebCgi.EventEntryStatus; }
    }

    protected override bool GetResult(VFJsonDictionary result) {

        IVFServerDirectory eventDirectory = SrcServer.EventInfo;

        SessionManager.Event.EventEntryStatus = result.GetBool(JsonKey.event_entry_status);
        SessionManager.Event.TextureList = new List<IVFTexture>();

        if (SessionManager.Event.EventEntryStatus) {
            // イベントエントリー済みの場合
            SessionManager.Download.LastUpdate = result.GetLong(JsonKey.event_last_update);
        }

        // An entry whose value is not a JSON object comes back null and is skipped, so the texture
        // list can be shorter than the key count.
        VFJsonDictionary downloadFile = result.GetJsonDic(JsonKey.download_file);
        foreach (string key in downloadFile.Keys) {
            VFJsonDictionary texInfo = downloadFile.GetJsonDic(key);
            if (texInfo == null) {
                continue;
            }

            SessionManager.Event.TextureList.Add(new VFTexture(texInfo.GetString(JsonKey.file_name), VFDownloadDirectory.Persistent, eventDirectory));
        }

        return SessionManager.Event.EventEntryStatus;
    }
}
