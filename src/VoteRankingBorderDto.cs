using LANNEZO.Core;

/// <summary>
/// 投票サポートの順位選択のボーダー情報
/// </summary>
public class VoteRankingBorderDto
{
	/// <summary>
	/// ボーダーID
	/// </summary>
	public int	BorderId	{get;set;}
	/// <summary>
	/// 文言
	/// </summary>
	public IVFMessage	BorderBody	{get;set;}
	/// <summary>
	/// 順位ピッカーの表示順
	/// </summary>
	public int	SortNumber	{get;set;}
	/// <summary>
	/// ジャンプ先の領域
	/// </summary>
	public BorderPositionType	ScrollPosition	{get;set;}
	/// <summary>
	/// 有効/無効
	/// </summary>
	public bool	IsSelectable	{get;set;}
}
