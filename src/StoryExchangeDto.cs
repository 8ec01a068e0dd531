
/// <summary>
/// ストーリー交換データ転送オブジェクト
/// </summary>
public class StoryExchangeDto {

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

    /// <summary>
    /// ストーリ交換時ユーザコインの消費後の値
    /// </summary>
    public int CoinCount { get; set; }

    /// <summary>
    /// 交換したストーリIDを返す
    /// </summary>
    public SeasonId ExchangeSeasonId { get; set; }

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

        // もてだ所持数制限上限
        EXCEED_LIMIT = 2,

        // 失敗
        FAILED = 99
    }

    #endregion
}
