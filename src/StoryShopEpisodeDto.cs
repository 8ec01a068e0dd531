/// <summary>
/// Plain property bag for one story shop episode entry, tied to its detail summary by index.
/// </summary>
public class StoryShopEpisodeDto
{

	//エピソードID
	public int EpisodeId{ get; set; }

	//エピソードタイプ
	public int EpisodeTypeId{ get; set; }

	//エピソード名
	public string Name{ get; set; }

	//storyShopEpisodeDetail表示フラグ
	public bool EpisodeOpenFlag{ get; set; }

	//shopEpisodeDetailSummaryのインデックス
	public int SummaryIndex{ get; set; }

}
