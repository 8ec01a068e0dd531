using System.Collections.Generic;

/// <summary>
/// UserForecast and Result are drawn row by row at the same heights, so they are expected in
/// finishing order, first place first.
/// </summary>
public class ForecastResultDto
{
    /// <summary>
    /// 予想が的中したか
    /// </summary>
    public bool IsSuccess { get; set; }

    /// <summary>
    /// プレイヤーの予想馬ID一覧
    /// </summary>
    public IList<int> UserForecast { get; set; }

    /// <summary>
    /// レース結果 Top3の馬ID一覧
    /// </summary>
    public IList<int> Result { get; set; }

    /// <summary>
    /// 完璧先行馬券的中率
    /// </summary>
    public int PerfectRate { get; set; }

    /// <summary>
    /// 完璧先行馬券が的中した人数
    /// </summary>
    public int PerfectUserCount { get; set; }
}
