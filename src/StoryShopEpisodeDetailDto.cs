/// <summary>
/// Detail shown for one shop item. EpisodeId is 0 for a stage set, so it cannot identify that item
/// alone.
/// </summary>
public class StoryShopEpisodeDetailDto
{
	//エピソード,エピローグ,舞台セットのレートID
	public int EpisodeRateId { get; set; }

	//エピソード,エピローグのエピソードID　舞台セットの場合0
	public int EpisodeId { get; set; }

	//エピローグのレートID
	public int EpilogueRateId { get; set; }

	//本編ストーリ時のみ使用　エピローグ、舞台セットのレートID
	public int EpilogueSetRateId { get; set; }

	//コイン（チップ）の数
	public int CoinCount { get; set; }

	//エピソード名
	public string Name { get; set; }

	/// <summary>
	/// Description text shown with the episode name.
	/// </summary>
	public string Caption { get; set; }

	//IVFTexture
	public LANNEZO.Core.IVFTexture Icon { get; set; }

	//true:購入したら表示 false:エピソードクリア済みのみ表示
	public bool IsPurchasedOrCleared{ get; set; }
}
