/*
 * Calls the delete-selection CGI for the selection screen with both indicator hooks returning
 * false. It passes back the array stored under delete_select_choice_id, or null for an empty
 * response.
 */
using LANNEZO.Core;

/// 時間押しつけなし選択画面の選択結果削除CGI
public class EventAppealTimeDeleteSelectionDao : AbstractVFHttpConnectDicDao<VFJsonArray> {
    public EventAppealTimeDeleteSelectionDao(System.Action<VFJsonArray> callback) : base(callback) {}

    protected override bool IsShowIndicator { get { return false; } }
    protected override bool IsHideIndicator { get { return false; } }
    protected override IVFCgi Cgi { get { return WebCgi.EventAppealTimeDeleteSelection; } }

    protected override VFJsonArray GetResult(VFJsonDictionary result) {
        if (result.Count == 0) {
            return null;
        }

        return result.GetJsonArray(JsonKey.delete_select_choice_id);
    }

    private enum JsonKey {
        // 時間押しつけなし選択肢削除選択肢ID
        delete_select_choice_id,
    }

}
