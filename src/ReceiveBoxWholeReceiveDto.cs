/// <summary>
/// 一括で受け取りDTO
/// </summary>
public class ReceiveBoxWholeReceiveDto
{
	/// <summary>
	/// NGUIBuildHelper.Constant.ResultCode クラスを呼出してください
	/// </summary>
	public int Result {get; set; }

	/// <summary>
	/// 在庫ステータス
	/// 未実行：0
	/// 正常：1
	/// 所持数制限オーバー：2
	/// 受取期限切れ：3
	/// </summary>
	public StatusCode StockStatus {get; set; }

	/// <summary>
	/// 受取コイン数
	/// </summary>
	public int ReceivedCoin {get; set; }

	/// <summary>
	/// 所持コイン数
	/// </summary>
	public int TotalCoin {get; set; }

	/// <summary>
	/// 受取チケット数
	/// </summary>
	public int ReceivedTicket {get; set; }

	/// <summary>
	/// 所持チケット数
	/// </summary>
	public int TotalTicket {get; set; }

	/// <summary>
	/// 受取スタミナ数
	/// </summary>
	public int ReceivedStamina {get; set; }

	/// <summary>
	/// 所持スタミナ数
	/// </summary>
	public int TotalStamina {get; set; }

	/// <summary>
	/// 取得アピール数
	/// </summary>
	public int ReceivedAppealItem {get; set; }

	/// <summary>
	/// 取得イベントチケット数
	/// </summary>
	public int ReceivedEventTicket {get; set; }

	/// <summary>
	/// 在庫ステータスコード
	/// </summary>
	public enum StatusCode
	{
		/// <summary>
		/// 未実行
		/// </summary>
		STOCK_STATUS_UNEXECUTE = 0,

		/// <summary>
		/// 正常
		/// </summary>
		STOCK_STATUS_NORMAL = 1,

		/// <summary>
		/// 所持数制限オーバー
		/// </summary>
		STOCK_STATUS_REMAINING = 2,

		/// <summary>
		/// 受取期限切れ
		/// </summary>
		STOCK_STATUS_TERMOUT = 3,
	}
}
