/// <summary>
/// Plain mutable holder of a count, two popup flags, a web view size and a story id.
/// </summary>
public class MyPageSession
{
	public int StockReceivableCount { get; set; }

	public bool IsLeadPopupNeed { get; set; }

	public bool IsNewsPopupShowed { get; set; }

	public WebViewSize BackWebViewSize { get; set; }

	public int PromotionStoryId { get; set; }
}
