/*
 * Handles the pre-tutorial top response: it checks or records the DLAP user id in UserPrefs,
 * stores the last-update time in SessionManager.Download, and returns next_story_id (default 0) to
 * the callback.
 */
using LANNEZO.Core;

// 「播磨くんと疑惑マップ」 開始前（チュートリアル前）情報取得CGIのDao
public class DoubtTwoTutorialTopDao : AbstractVFHttpConnectDicDao<int> {
    public DoubtTwoTutorialTopDao(System.Action<int> callback, System.Action<VFAsyncTaskOperation, int, System.Exception> errorDelegate = null)
        : base(callback, errorDelegate) {}

    protected override IVFCgi Cgi { get { return WebCgi.DoubtTwoTutorialTop; } }

    protected override int GetResult(VFJsonDictionary result) {
        // DLAPユーザーIDチェック
        string dlapId = result.GetString(JsonKey.dlap_uid, string.Empty);
        // On first use, when no id is saved, the response id is stored and both the error-code
        // checks and the mismatch check are skipped.
        if (UserPrefs.DlapUid == null || UserPrefs.DlapUid.Length == 0) {
            UserPrefs.DlapUid = dlapId;
        } else {
            // ERROR_CODE:999 の場合は NEXT_STORY_ID を返す
            if (result.ContainsKey(JsonKey.ERROR_CODE) && result.GetInt(JsonKey.ERROR_CODE, 0) == 999) {
                // Returning here skips both the id comparison and the LastUpdate write; the 800
                // branch below does the same.
                return result.GetInt(JsonKey.next_story_id, 0);
            }

            // ERROR_CODE:800 の場合は NEXT_STORY_ID を返す
            if (result.ContainsKey(JsonKey.ERROR_CODE) && result.GetInt(JsonKey.ERROR_CODE, 0) == 800) {
                return result.GetInt(JsonKey.next_story_id, 0);
            }

            // If the saved id differs from the response id, this throws instead of returning a
            // story id.
            if (UserPrefs.DlapUid != dlapId) {
                throw new VFRuntimeException();
            }
        }

        // 最終更新日
        SessionManager.Download.LastUpdate = result.GetLong(JsonKey.last_update, 0);

        return result.GetInt(JsonKey.next_story_id, 0);
    }

    private enum JsonKey {
        // DLAPユーザーID
        dlap_uid,
        // 最終更新日時
        last_update,
        // 攻略進捗ストーリーID
        next_story_id,
        // ERROR code
        ERROR_CODE,
    }

}
