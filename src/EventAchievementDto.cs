using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ポップアップ表示に必要な各画像のまとめ。
/// </summary>
public class EventAchievementDto
{
    /// <summary>
    /// ドキドキ度のランク。
    /// </summary>
    public AchievementRank Rank { get; set; }

    /// <summary>
    /// ドキドキ度のランク画像。
    /// </summary>
    public IVFTexture RankImage { get; set; }

    /// <summary>
    /// 背景の装飾。
    /// </summary>
    public IVFTexture Decoration { get; set; }

    /// <summary>
    /// 『オトコフィルム』枚数。
    /// </summary>
    public int OtokoFilePoint { get; set; }

    /// <summary>
    /// ストーリークリア日時。
    /// </summary>
    public IVFTexture EndDetail { get; set; }

    /// <summary>
    /// ランク毎のしきい値。
    /// </summary>
    public IDictionary<AchievementRank, int> RankHurdle { get; set; }

}
