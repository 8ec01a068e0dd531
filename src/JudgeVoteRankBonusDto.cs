using LANNEZO.Core;

/// <summary>
/// Display data for one approach's ranking bonus. Unset fields stay null or 0.
/// </summary>
public class JudgeVoteRankBonusDto
{
    /// <summary>
    /// プラン名
    /// </summary>
    public string ApproachName { get; set; }
    
    /// <summary>
    /// キー名
    /// </summary>
    public string ApproachKeyName { get; set; }
    
    /// <summary>
    /// 獲得票数
    /// </summary>
    public int VoteCount  { get; set; }

    /// <summary>
    /// 獲得票数の条件。
    /// </summary>
    public string GetConditionComment { get; set; }
    
    /// <summary>
    /// ファイル獲得コメント
    /// </summary>
    public string BonusFileComment { get; set; }
    
    /// <summary>
    /// ランキングボーナスアイコン
    /// </summary>
    public IVFTexture RankBonusIcon { get; set; }

    /// <summary>
    /// キャラクターのレアリティ
    /// </summary>
    public int Rarity { get; set; }
}
