/// <summary>
/// ショップのストーリー交換。
/// </summary>
public static class ShopStoryBuildHelper
{
	/// <summary>
	/// 交換するものの種類。値はショップから交換するときの ShopPopupBuildHelper の交換アイテム種別。
	/// </summary>
	public enum ExchangeType
	{
		/// <summary>
		/// Values are ShopPopupBuildHelper's constants, so casting an ExchangeType gives the
		/// exchange item type directly, and Concept maps to the none type.
		/// </summary>
		Concept = ShopPopupBuildHelper.ExchangeItemType_None,
		Story = ShopPopupBuildHelper.ExchangeItemType_Episode_Shop,
		Epilogue = ShopPopupBuildHelper.ExchangeItemType_Epilogue_Shop,
		EpilogueSet = ShopPopupBuildHelper.ExchangeItemType_EndSet,
	}
}
