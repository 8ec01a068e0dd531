/*
 * Handles the top-screen response. It reconciles the user id stored on the device with the one the
 * server returns, then writes the download timestamp, transfer id and policy version into session
 * state. The server's unsupported flag becomes the result. A mismatched id stops parsing with an
 * exception, and error codes 999 and 800 return early before any session state is written.
 */
using UnityEngine;
using System;

using LANNEZO.Core;

/// <summary>
/// TOPDao
/// </summary>
public class TopDao : AbstractVFHttpConnectDicDao<bool>
{
    private enum JsonKey
    {
        /// <summary>DLAPUID</summary>
        dlap_uid,
        /// <summary>機変ID</summary>
        transfer_id,
        /// <summary>スマホ版OS判定</summary>
        unsupported_flag,
        /// <summary>DL素材最終更新日</summary>
        last_update,
        /// <summary>現在適用中の ポリシー・ハート⇑読み ID多重許諾同意ポリシー群のバージョン</summary>
        policy_version,
        doubt_two_last_update,
        ERROR_CODE
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">成功時に呼ばれるコールバックメソッド</param>
    public TopDao(Action<bool> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null)
        : base(callback, errorDelegate)
    { }

    /// <summary>
    /// Cgi情報
    /// </summary>
    protected override IVFCgi Cgi { get { return WebCgi.TopCgi; } }

    protected override bool GetResult(VFJsonDictionary result)
    {

        string resultDlapUid = result.GetString(JsonKey.dlap_uid);
        // On first launch no id is stored yet, so the server's id is adopted and the error-code
        // checks and the comparison below are skipped.
        if (string.IsNullOrEmpty(UserPrefs.DlapUid))
        {
            UserPrefs.DlapUid = resultDlapUid;
        }
        else
        {
            // CheckDLAPErrorがCgiで999を返した場合に、端末のUIDを上書きしないようにしています
            if (result.ContainsKey(JsonKey.ERROR_CODE) && result.GetInt(JsonKey.ERROR_CODE) == 999)
            {
                // This early return skips the LastUpdate, transfer id and policy version updates,
                // and it yields true whatever unsupported_flag holds.
                return true;
            }
            // CheckDLAPErrorがCgiで800を返した場合に、端末のUIDを上書きしないようにしています
            if (result.ContainsKey(JsonKey.ERROR_CODE) && result.GetInt(JsonKey.ERROR_CODE) == 800)
            {
                return true;
            }

            // 起動時のUidとレスポンスのUidが異なる時にアプリを終了しています
            if (UserPrefs.DlapUid != resultDlapUid)
                throw new VFRuntimeException();
        }

        // DL素材保存日を更新
        SessionManager.Download.LastUpdate = result.GetLong(JsonKey.last_update);

        // 機変IDの設定
        SessionManager.UserStatus.TrasferId = result.GetString(JsonKey.transfer_id);

        //現在適用中の ポリシー・ハート⇑読み ID多重許諾同意ポリシー群のバージョン
        SessionManager.UserStatus.TmpPolicyVersion = result.GetFloat(JsonKey.policy_version);

        // The result is the server's unsupported_flag. The early returns above yield true without
        // reading it.
        return result.GetBool(JsonKey.unsupported_flag);
    }
}
