/*
 * Holds the result values of an event appeal as plain auto-properties, with no logic.
 */
using LANNEZO.Core;

public class GetResultOfEventAppealDto
{

    /// <summary>
    /// Each // comment describes the property above it; from ItemFeverRate on, they sit at the end
    /// of the property's own line instead.
    /// </summary>
    public bool EventMissionFlagFromWeb { get; set; }
    //イベント特設段位認定開始を表すフラグ
    public int EventSuccessTypeFromWeb { get; set; }
    //イベント特設段位認定の判定結果
    public string EventCharaImageFileNameFromWeb { get; set; }
    //iOSかAndroidかによって変動する判定コメントを収めたswfのファイル名
    public string EventCommentFileNameFromWeb { get; set; }
    //実績に依存して変動する全体コメント
    public int EventReceivedMotedoFromWeb { get; set; }
    //今回付与する実績数
    public string EventIconFileNameFromWeb { get; set; }
    //判定画面で表示する実績のicon
    public string EventRandomCommentBodyFromWeb { get; set; }
    //追加のランダムひとことコメント
    public bool EventHurdleClearFlagFromWeb { get; set; }
    //前回判定の結果と今回判定の結果から算出する段位認定のハードルクリアに成功したかどうか
    public int EventRankingFromWeb { get; set; }
    //今回の判断の順位
    public EventAppealTimeHelper.EventFeverRate ItemFeverRate { get; set; }//使用したアイテムによって出現するフィーバーの情報
    public int ItemFeverLeftTime { get; set; }//フィーバーの残り時間
    /// <summary>
    /// These two have no description. Values with the same names are read from SessionManager by
    /// VoteTicketGetPopupBuildHelper.
    /// </summary>
    public int GetJudgeCardCount { get; set; }
    public IVFTexture JudgeCardGetPopupBase { get; set; }
}
