/*
 * Sends a user error message through its own ErrorSendCgi instance and reports whether the server
 * accepted it.
 */
using LANNEZO.Core;

// ユーザーエラーコード送信CGIのDao
public class ErrorSendDao : AbstractVFHttpConnectDicDao<bool> {
    public ErrorSendDao(string errorMsg, System.Action<bool> callback, System.Action<VFAsyncTaskOperation, int, System.Exception> errorDelegate)
        : base(callback, errorDelegate) {
        // Each DAO builds a new cgi object to carry its message, and the Cgi property returns that
        // same instance.
        WebCgi.ErrorSendCgi cgi = new WebCgi.ErrorSendCgi();
        cgi.ErrorMessage = errorMsg;
        _Cgi = cgi;
    }

    protected override bool IsShowIndicator { get { return false; } }
    protected override bool IsHideIndicator { get { return false; } }

    private IVFCgi _Cgi;
    protected override IVFCgi Cgi { get { return _Cgi; } }

    /// <summary>
    /// An empty response and a missing error_recieve_result both give false.
    /// </summary>
    protected override bool GetResult(VFJsonDictionary result) {
        if (result.Count == 0) {
            return false;
        }

        return result.GetBool(JsonKey.error_recieve_result, false);
    }

    private enum JsonKey {
        // エラー受付結果
        error_recieve_result,
    }
}
