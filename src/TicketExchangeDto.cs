
/// <summary>
/// チケット交換データ転送オブジェクト
/// </summary>
public class TicketExchangeDto {

    #region パブリック変数

    /// <summary>
    /// ステータス
    /// </summary>
    public StatusCode Status;

    #endregion // パブリック変数

    #region プロパティ

    /// <summary>
    /// 戻り値取得用
    /// </summary>
    public int Result { get; set; }

    #endregion // プロパティ

    #region 定数

    /// <summary>
    /// 結果ステアータス
    /// </summary>
    public enum StatusCode {

        // 成功
        SUCCEED = 1,

        // コイン不足
        COIN_SHORTAGE = 0,

        // 制限上限
        EXCEED_LIMIT = 2,

        // 失敗
        FAILED = 99
    }
    #endregion
}
