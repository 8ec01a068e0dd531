/// <summary>
/// 金の英知交換Dtoクラス
/// </summary>
public class MotedoExchangeDto
{
    //ステータスコード
    public enum StatusCode {
        /// <summary>
        /// The codes are not ordered by meaning: success is 1 and generic failure 99, while coin
        /// shortage, limit exceeded and out-of-term are 0, 2 and 3.
        /// </summary>
        SUCCEED         = 1,    //交換成功
        FAILED          = 99,   //交換失敗
        COIN_SHORTAGE   = 0,    //お金不足：0
        EXCEED_LIMIT    = 2,    //交換回数超過：2
        EVENT_TERM_OVER = 3     //イベント期間外：3
    }
    /// <summary>
    /// A public field, unlike the properties below; Result is a separate int, and nothing here ties
    /// it to Status.
    /// </summary>
    public StatusCode Status;

    /// <summary>成否判定</summary>
    public int Result { get; set; }

    /// <summary>所持コインの枚数</summary>
    public int CoinCount { get; set; }

    /// <summary>所持金の英知の個数</summary>
    public int MotedoCount { get; set; }

    /// <summary>金の英知獲得会話を再生が進行中</summary>
    public bool IsMotedoMissionOccurring { get; set; }

    /// <summary>金の英知獲得会話を再生が終了しているかどうか</summary>
    public bool IsMotedoMissionCleared { get; set; }
}
