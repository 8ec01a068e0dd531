/*
 * Holds the state of one appeal-time round as plain properties that the builders and click
 * handlers read and write. These cover the question text, the JSON for the three choices, the
 * player's pick and its ids, references to the created UI objects, and the fields for the result.
 * The selection builder fills the object references through its creation callbacks and clears them
 * in its AfterDestroy.
 */
using UnityEngine;
using LANNEZO.Core;
public class DoubtTwoAppealTimeSession
{    
    #region RestartProperty

    private bool _isStartAnimation;
    public bool IsStartAnimation { get { return _isStartAnimation; } set { _isStartAnimation = value; } }

    /// <summary>
    /// A readonly field with no setter, so MaxStamina is always 5.
    /// </summary>
    private readonly int _maxStamina = 5;
    public int MaxStamina { get { return _maxStamina; } }

    /// <summary>
    /// Each of the three choice click handlers sets this flag to true.
    /// </summary>
    private bool _maskValidFlag;
    public bool MaskValidFlag { get { return _maskValidFlag; } set { _maskValidFlag = value; } }

    private bool _missionFlag;
    public bool MissionFlag { get { return _missionFlag; } set { _missionFlag = value; } }


    private int _motedoHurdle;
    public int MotedoHurdle { get { return _motedoHurdle; } set { _motedoHurdle = value; } }

    /// <summary>
    /// The default is 0. IsNormalExcellent compares this value with 1.
    /// </summary>
    private int _questionType = 0;
    public int QuestionType
    {
        get { return _questionType; }
        set { _questionType = value; }
    }
    #endregion

    //再アピールの対象となったキャラクターSWF
    public string SwfFileName { get; set; }

    //問題文
    public string Body { get; set; }

    //選択肢パネル情報
    public VFJsonDictionary ChoiceAInfo { get; set; }

    /// <summary>
    /// Same shape as ChoiceAInfo. The builder reads the body key for the label text and the
    /// question and choice id keys on click.
    /// </summary>
    public VFJsonDictionary ChoiceBInfo { get; set; }

    public VFJsonDictionary ChoiceCInfo { get; set; }

    //出題された問題に対応する問題ID
    public int QuestionId { get; set; }

    //回答した選択肢に対応する選択肢ID
    public int ChosenChoiceId { get; set; }

    //選択肢
    public int Choice { get; set; }

    /////////////////////////////////////////再アピール選択肢パネル///////////////////////////////////

    //吹き出し
    public GameObject Balloon { get; set; }

    //キャラクター
    public GameObject Character { get; set; }

    //選択肢A
    public GameObject ChoiceA { get; set; }

    //選択肢B
    public GameObject ChoiceB { get; set; }

    //選択肢C
    public GameObject ChoiceC { get; set; }

    //選択画面パネルのDestroy
    public bool IsSelectionDestroy { get; set; }
    
    /////////////////////////////////////////再アピール結果パネル//////////////////////////////////////

    //審査結果（0:Failure 1:ListenerNextGroup 2:Excellent 3:Homerun 4:Special）
    public int SuccessType { get; set; }

    //キャラ画像のファイル名           
    public string CharaImageFileName { get; set; }

    //ランダム評価文のファイル名     
    public string CommentFileName { get; set; }

    public int ReceivedMotedo { get; set; }

    //ユーザアイコンのファイル名
    public string IconFileName { get; set; }

    //ランダム評価文
    public string RandomCommentBody { get; set; }

    //目標値が達成されていればtrue                       
    public bool HurdleClearFlag { get; set; }

    //通常判定：優秀 
    public bool IsNormalExcellent
    {
        // True only when QuestionType is 1 and SuccessType is 2. For example, QuestionType 1 with
        // SuccessType 3 gives false, and QuestionType 0 with SuccessType 2 also gives false.
        get
        {
            if (this.QuestionType == 1 && this.SuccessType == 2)
                return true;

            return false;
        }
    }

    //Exchange(0:Win, 1:Lose)
    public int ExchangeStatus { get; set; }

    //フィーバー継続追加を行うかどうか            
    public bool FeverStartFlag { get; set; }

    //フィーバー開始テキスト   
    public string FeverText { get; set; }

    //フィーバー終了日時           
    public string FeverEndDate { get; set; }

    //フィーバー開始ジングルで表示するファイル名
    public string FeverBackGroundFileName { get; set; }

    //獲得予定判定カード数  
    public int GetJudgeCardCount { get; set; }
}
