using LANNEZO.Core;

/// <summary>
/// お知らせ受取ボックス DTO です。
/// </summary>
public class ReceiveBoxDto
{
	/// <summary>
	/// 集計用在庫ID
	/// </summary>
	public int StockId {get; set; }

	/// <summary>
	/// 集計用アイテムID
	/// </summary>
	public int ItemType {get; set; }

	/// <summary>
	/// 件名
	/// </summary>
	public IVFMessage Subject {get; set; }

	/// <summary>
	/// 本文
	/// </summary>
	public IVFMessage Body {get; set; }

	/// <summary>
	/// 受取期限
	/// </summary>
	public IVFMessage ReceiveEndDate {get; set; }

	/// <summary>
	/// アイコン
	/// </summary>
	public IVFTexture Icon {get; set; }
}
