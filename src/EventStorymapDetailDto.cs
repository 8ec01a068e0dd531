using System.Collections.Generic;

/// <summary>
/// イベントストーリーマップ収集率報酬詳細Dto
/// </summary>
public class EventStorymapDetailDto
{
	
	/// <summary>
    /// ランク
    /// </summary>
    public string Rank;
    /// <summary>
    /// 現在のストーリー名
    /// </summary>
	public string CurrentStoryName { get; set; }
	
    /// <summary>
    /// 対象イベント開催中か
    /// </summary>
    public bool IsTargetEventOpen { get; set; }
	
    /// <summary>
    /// 対象イベントにエントリー済みか
    /// </summary>
    public bool IsTargetEventEntry { get; set; }
	

	/// <summary>
    /// 早期クリア日時テキスト
    /// </summary>
	public string EarlyClearDateText { get; set; }

	
    /// <summary>
    /// OtokoFile数
    /// </summary>
    public int OtokoFileCount { get; set; }
	
    /// <summary>
    /// イベントストーリーID
    /// </summary>
    public int EventStoryId { get; set; }
	
    /// <summary>
    /// OtokoFile一覧
    /// </summary>
    public IList<OtokoFileDto> OtokoFileDtolist { get; set; }

    /// <summary>
    /// 早期クリア報酬OtokoFile
    /// </summary>
    public List<OtokoFileDto> EarlyClearRewardOtokoFileList { get; set; }

    /// <summary>
    /// 全クリア報酬OtokoFile
    /// </summary>
    public List<OtokoFileDto> AllClearRewardOtokoFileList { get; set; }

    /// <summary>
    /// ランク報酬OtokoFile
    /// </summary>
    public List<OtokoFileDto> RankRewardOtokoFileList { get; set; }

    /// <summary>
    /// ランク別ボーダー最低値
    /// </summary>
    public IDictionary<AchievementRank, int> RankHurdle { get; set; }

    /// <summary>
    /// イベントランキング順位
    /// </summary>
    public int EventRank { get; set; }
}
