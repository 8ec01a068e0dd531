/// <summary>
/// Shop categories, numbered as the ShopCategory_ constants of ShopPopupBuildHelper.
/// </summary>
public static class ShopCategory
{
	public enum Type
	{
		Ticket = ShopPopupBuildHelper.ShopCategory_Ticket,
		Coin = ShopPopupBuildHelper.ShopCategory_Coin,
	}
}
