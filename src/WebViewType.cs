/// <summary>
/// Web view popup kinds, given to WebViewBuilder as its WebViewSize number.
/// </summary>
public static class WebViewType
{
	public const int Normal = (int)WebViewSize.Large;
	public const int WithoutSideMenu = (int)WebViewSize.Large;
	public const int WithSideMenu = (int)WebViewSize.Tall;
}
