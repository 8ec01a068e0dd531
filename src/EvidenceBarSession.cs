using System.Collections.Generic;

/// <summary>
/// 証拠バーのセッション
/// </summary>
/// <remarks>アプリケーションを停止させると消える</remarks>
public class EvidenceBarSession
{
    /// <summary>
    /// 証拠Id一覧
    /// </summary>
    public List<int> EvidenceIdList { get; set; }
}
