using System;

/// <summary>
/// 所持コインデータ用クラス
/// </summary>
public class PossessionCoinDto
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PossessionCoinDto() { }

    // 無料コイン
    public Int32 FreeCoinCount
    {
        get;
        set;
    }

    // 有料コイン
    public Int32 PayCoinCount
    {
        get;
        set;
    }

    // 直近の上限到達日
    public String MostRecentLimitCoinDate
    {
        // Kept as a string rather than a DateTime, so its format is never checked here; it is null
        // until assigned.
        get;
        set;
    }

    // 直近の上限到達数
    public Int32 MostRecentLimitCoinCount
    {
        // Signed Int32 with no bounds enforced, so negative values are not rejected.
        get;
        set;
    }
}
