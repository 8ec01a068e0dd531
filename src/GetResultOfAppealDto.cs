using MyVFStringArray = LANNEZO.Core.VFStringArray;
using MyBool = System.Boolean;
using LANNEZO.Core;

/// <summary>
/// アピュチュートの審査結果画面を表示するための情報を表すDTOです。
/// </summary>
public class GetResultOfAppealDto
{
    /// <summary>
    /// ミッション達成フラグを取得、または設定します。
    /// </summary>
    public MyBool MissionFlagFromWeb { get; set; }

    /// <summary>
    /// アピール成功タイプを取得、または設定します。
    /// </summary>
    public int SuccessTypeFromWeb { get; set; }

    /// <summary>
    /// ゲットJudgeCard枚数を取得、または設定します。
    /// </summary>
    public int GetJudgeCardCount { get; set; }

    /// <summary>
    /// ゲットしたJudgeCardのポップアップの背景画像を取得、または設定します。
    /// </summary>
    public IVFTexture JudgeCardGetPopupBase { get; set; }

    /// <summary>
    /// 外見データのファイル名を取得、または設定します。
    /// </summary>
    public string CharaImageFileNameFromWeb { get; set; }

    /// <summary>
    /// 得点決定理由メッセージのファイル名を取得、または設定します。
    /// </summary>
    public string CommentFileNameFromWeb { get; set; }

    /// <summary>
    /// 獲得Motedoスコアを取得、または設定します。
    /// </summary>
    public int ReceivedMotedoFromWeb { get; set; }

    /// <summary>
    /// 結果画面のキャラクターアイコンのファイル名を取得、または設定します。
    /// </summary>
    public string IconFileNameFromWeb { get; set; }

    /// <summary>
    /// 雑学コメント本文を取得、または設定します。
    /// </summary>
    public string RandomCommentBodyFromWeb { get; set; }

    /// <summary>
    /// Motedoスコアハードル達成フラグを取得、または設定します。
    /// </summary>
    public MyBool HurdleClearFlagFromWeb { get; set; }
}
