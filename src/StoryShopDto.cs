/// <summary>
/// Plain property bag for one story shop entry: product, episode type, purchase state, icon, coin
/// price, text.
/// </summary>
public class StoryShopDto{

	public string ProductId { get; set; }

	//エピソードタイプ1:エピソード 2:続エピソード 3:エピローグ 4:舞台セット
	public int EpisodeType { get; set; }

	public bool IsPurchase { get; set; }

	public LANNEZO.Core.IVFTexture Icon { get; set; }

	public int CoinNumber { get; set; }

	public string Title { get; set; }

	public string Caption { get; set; }
}
