/*
 * Asks the server, through the JudgeResultDisplayCheck CGI, whether a result announcement should
 * be shown, and hands that flag to the callback given to the constructor. Before the flag is
 * returned, GetResult stores the judge ID and last-update stamp in SessionManager. When the
 * response lists files, it also rebuilds the judge texture list from their names.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 結果発表通知フラグ取得クラス
/// </summary>
public class JudgeResultDiaplayCheckDao : AbstractVFHttpConnectDicDao<bool> {
	/// <summary>
	/// Jsonキー
	/// </summary>
	private enum JsonKey {
        /// <summary>
        /// 結果発表通知フラグ
        /// </summary>
        result_notice_flag,
        /// <summary>
        /// 結果発表一覧ID
        /// </summary>
        result_m_judge_id,
        /// <summary>
        /// 最終更新日
        /// </summary>
        judge_last_update,
        /// <summary>
        /// ダウンロード対象テクスチャリスト
        /// </summary>
        download_file,
        /// <summary>
        /// ファイル名
        /// </summary>
        file_name,
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
	/// <param name="callback"></param>
    public JudgeResultDiaplayCheckDao(System.Action<bool> callback) : base(callback) { }

    protected override IVFCgi Cgi {
        get { return WebCgi.JudgeResultDisplayCheck; }
    }

    /// <summary>
    /// 結果取得
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    protected override bool GetResult(VFJsonDictionary result) {
        // These SessionManager writes happen on every response, before the flag is read, so other
        // code can rely on them whatever the flag turns out to be.
        SessionManager.Judge.ResultJudgeId = result.GetInt(JsonKey.result_m_judge_id);
        SessionManager.Download.JudgeLastUpdate = result.GetLong(JsonKey.judge_last_update);
        VFJsonDictionary fileJson = result.GetJsonDic(JsonKey.download_file);
        // The texture list is replaced only when download_file holds at least one entry. A missing
        // or empty object leaves the list already in SessionManager untouched.
        if (fileJson != null && fileJson.Count > 0) {
            SessionManager.Judge.TextureList = new List<IVFTexture>();
            foreach (string key in fileJson.Keys) {
                VFJsonDictionary file = fileJson.GetJsonDic(key);
                if (file == null) {
                    continue;
                }
                SessionManager.Judge.TextureList.Add(new VFTexture(file.GetString(JsonKey.file_name), VFDownloadDirectory.Persistent, SrcServer.Judge));
            }
        }
        return result.GetBool(JsonKey.result_notice_flag);
    }
}
