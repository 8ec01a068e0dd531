/// <summary>
/// Size of the web view popup; the value is the popup_size number (0 when absent).
/// </summary>
public enum WebViewSize
{
	Large = 0,
	Tall = 1,
	News = 2,
}
