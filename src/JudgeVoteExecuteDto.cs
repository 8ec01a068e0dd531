using System.Collections.Generic;

/// <summary>
/// ジャッジ投票実行レスポンスDTO
/// </summary>
public class JudgeVoteExecuteDto
{
    /// <summary>
    /// Only SUCCEED opens the result popup and closes the vote popup. FEVER_END and any other code
    /// keep the popup open and show a message.
    /// </summary>
    public StatusCode VoteStatus{ get; set; }

    public bool FeverFlag{ get; set; }

    public int JudgePlanId{ get; set; }

    public int ThisTimeVoteCount{ get; set; }

    public int Amount{ get; set; }

    public List<int> VoteCountList{ get; set; }

    /// <summary>
    /// ステータスコード
    /// 通信にかかわる共通のステータスコード以外のものを定義します。
    /// </summary>
    public enum StatusCode
    {
        /// <summary>
        /// 正常終了
        /// </summary>
        SUCCEED = 0,

        /// <summary>
        /// 終了中（フィーバー）
        /// </summary>
        FEVER_END = 1,

        /// <summary>
        /// 失敗
        /// </summary>
        FAILED = 99
    }
}
