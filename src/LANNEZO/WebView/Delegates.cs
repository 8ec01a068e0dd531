using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace LANNEZO.WebView
{
    /// <summary>
    /// WebViewが再読み込みしたい、再表示したいときに使う。
    /// </summary>
    public delegate void ReloadDelegate (string url = null);
    
    /// <summary>
    /// メッセージを受け取ったときに呼ばれる
    /// </summary>
    public delegate void ReceivedMessageDelegate (
        VFWebViewOperation webViewOperation
        ,IDictionary<string, string> message
        ,string rawMessage);
    
    /// <summary>
    /// WebViewがリトライしたいときにコールする
    /// </summary>
    public delegate void RetryDelegate(VFWebViewOperation webViewOperation, int retryCount);
}
