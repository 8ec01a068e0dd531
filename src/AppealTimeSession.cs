using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// State for one appeal time segment. Choice holds 0, 1 or 2 for answers A, B or C. Balloon,
/// Character, ChoiceA to ChoiceC and IsSelectionDestroy are reset when the selection screen is
/// built and again after it is destroyed. Character is set only for question type 2.
/// </summary>
public class AppealTimeSession
{
    /// <summary>
    /// アニメーションの終了確認flag
    /// </summary>
    public bool IsStartAnimation {get; set;}

    /// <summary>
    /// 無料で購入できるスタミナMAX値
    /// </summary>
    public int MaxStamina
    {
        // A fixed value; no setter can change it.
        get { return 5; }
    }

    /// <summary>
    /// 不正チェック用のFlag
    /// </summary>
    public bool MaskValidFlag {get; set;}

    /// <summary>
    /// 乗算チェック用のFlag
    /// </summary>
    public bool MissionFlag { get; set; }

    /// <summary>
    /// モテ度
    /// </summary>
    public int MotedoHurdle { get; set; }
    
    /// <summary>
    /// 質問タイプ
    /// </summary>
    public int QuestionType { get; set; }

    /// <summary>
    /// ターゲットのswf名
    /// </summary>
    public string SwfFileName { get; set; }

    /// <summary>
    /// 質問文
    /// </summary>
    public string Body { get; set; }

    /// <summary>
    /// choiceA用のjson情報
    /// </summary>
    public VFJsonDictionary ChoiceAInfo { get; set; }

    /// <summary>
    /// ChoiceB用のjson情報
    /// </summary>
    public VFJsonDictionary ChoiceBInfo { get; set; }

    /// <summary>
    /// ChoiceC用のjson情報
    /// </summary>
    public VFJsonDictionary ChoiceCInfo { get; set; }

    /// <summary>
    /// 質問ID
    /// </summary>
    public int QuestionId { get; set; }

    /// <summary>
    /// 選んだ回答ID
    /// </summary>
    public int ChosenChoiceId { get; set; }

    /// <summary>
    /// 選択肢
    /// </summary>
    public int Choice { get; set; }

    /// <summary>
    /// 吹き出しの背景 （オブジェクト）
    /// </summary>
    public GameObject Balloon { get; set; }

    /// <summary>
    /// 主人公 （オブジェクト）
    /// </summary>
    public GameObject Character { get; set; }

    /// <summary>
    /// 選択肢A （オブジェクト）
    /// </summary>
    public GameObject ChoiceA { get; set; }
    /// <summary>
    /// 選択肢B （オブジェクト）
    /// </summary>
    public GameObject ChoiceB { get; set; }
    /// <summary>
    /// 選択肢C （オブジェクト）
    /// </summary>
    public GameObject ChoiceC { get; set; }

    /// <summary>
    /// クエスチョン削除Flag
    /// </summary>
    public bool IsSelectionDestroy { get; set; }

    /// <summary>
    /// 成功種別
    /// </summary>
    public int SuccessType { get; set; }

    /// <summary>
    /// チャラ絵（一般/MoteCOLLEGE）
    /// </summary>
    public string CharaImageFileName { get; set; }

    /// <summary>
    /// 講評
    /// </summary>
    public string CommentFileName { get; set; }

    /// <summary>
    /// 獲得モテ度
    /// </summary>
    public int ReceivedMotedo { get; set; }

    /// <summary>
    /// デコレーションアイコン
    /// </summary>
    public string IconFileName { get; set; }

    /// <summary>
    /// ランダム講評
    /// </summary>
    public string RandomCommentBody { get; set; }

    /// <summary>
    ///  ハードル越えた
    /// </summary>
    public bool HurdleClearFlag { get; set; }

    /// <summary>
    /// True only when both conditions hold: QuestionType 1 with SuccessType 2. Type 2 questions,
    /// which show the target animation, never count here.
    /// </summary>
    public bool IsNormalExcellent
    {
        get
        {
            if (QuestionType == 1
                && SuccessType == 2)
            {
                return true;
            }
            return false;
        }
    }

    public int ExchangeStatus { get; set; }

    /// <summary>
    /// フィーバー開始
    /// </summary>
    public bool FeverStartFlag { get; set; }

    /// <summary>
    /// フィーバー開始テキスト
    /// </summary>
    public string FeverText { get; set; }

    /// <summary>
    /// フィーバー終了日時
    /// </summary>
    public string FeverEndDate { get; set; }

    /// <summary>
    /// フィーバー背景ファイル名
    /// </summary>
    public string FeverBackGroundFileName { get; set; }

    /// <summary>
    /// 判定カードの獲得枚数
    /// </summary>
    public int GetJudgeCardCount { get; set; }
}
