/// <summary>
/// 「package/update.stock」API 専用セッションです。
/// </summary>
public class StockSession
{
	/// <summary>
	/// 在庫ID
	/// </summary>
	public string StockIdList;
}
