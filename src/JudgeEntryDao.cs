/*
 * Handles the judge entry status reply by writing into SessionManager and returning whether entry
 * is complete. It stores the completion flag and replaces the judge texture list with a fresh one
 * built from download_file. It updates the judge last-update stamp only for a completed entry.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// エントリー審査DAO
/// </summary>
public class JudgeEntryDao : AbstractVFHttpConnectDicDao<bool>
{
    public JudgeEntryDao(Action<bool> callback) : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeEntryStatus; }
    }

    protected override bool GetResult(VFJsonDictionary result)
    {
        SessionManager.Judge.JudgeEntryStatus = result.GetBool(JsonKey.entry_complete_flag, false);

        SessionManager.Judge.TextureList = new List<IVFTexture>();

        if (SessionManager.Judge.JudgeEntryStatus)
        {
            // When entry is not complete, the previous JudgeLastUpdate is left as it was. A
            // missing value becomes 0.
            SessionManager.Download.JudgeLastUpdate = result.GetLong(JsonKey.judge_last_update, 0L);
        }

        VFJsonDictionary download_file = result.GetJsonDic(JsonKey.download_file);

        foreach (string key in download_file.Keys)
        {
            VFJsonDictionary data = download_file.GetJsonDic(key);

            // Entries for which GetJsonDic gives null are skipped. Every other entry becomes a
            // persistent-directory texture from the judge server.
            if (data == null) continue;

            SessionManager.Judge.TextureList.Add(new VFTexture(data.GetString(JsonKey.file_name), VFDownloadDirectory.Persistent, SrcServer.Judge));

        }
        return SessionManager.Judge.JudgeEntryStatus;
    }
    
    private enum JsonKey
    {
        result = 0,
        entry_complete_flag,
        judge_last_update,
        download_file,
        file_name
    }
}
