using LANNEZO.Core;

/// <summary>
/// One ticket product of the shop.
/// </summary>
public class TicketShopDto
{
	public TicketShopDto() { }

	public string ProductId { get; set; }
	/// <summary>
	/// True when the product may be bought now, within the monthly payment limit.
	/// </summary>
	public bool IsPurchase { get; set; }
	public IVFTexture Icon { get; set; }
	public int Price { get; set; }
	public string TicketRateName { get; set; }
	/// <summary>
	/// Number of tickets the product gives.
	/// </summary>
	public int TicketNumber { get; set; }
	public string Caption { get; set; }
	public string AnalyticsToken { get; set; }
}
