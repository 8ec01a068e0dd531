/*
 * Builds the coin shop item list and records the coin limit on SessionManager.Shop. The limits for
 * each payment type are collected into a map, and the one for SessionManager.Shop.PaymentLimitType
 * is chosen. Each item is marked purchasable only if its purchase_flag is set and buying it at its
 * price would not push this month's total past that limit.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// コイン一覧を取得する。
/// </summary>
public class CoinShopDao : AbstractVFHttpConnectDicDao<IList<CoinItemDto>>
{
	/// <summary>
	/// Cgiを返します。
	/// </summary>
	protected override IVFCgi Cgi
	{
		get { return WebCgi.CoinShopList; }
	}
	
	private enum JsonKey
	{
		total_payment_in_month ,
		coin_limit ,
		payment_limit_list ,
		coin_item_list ,
		product_number ,
		purchase_flag ,
		icon ,
		item_number ,
		name ,
		price ,
		caption ,
		analytics_token ,
	}
	
	/// <summary>
	/// コインショップ一覧のコンストラクタです。
	/// </summary>
	/// <param name="callback">結果返却先</param>
	public CoinShopDao(Action<IList<CoinItemDto>> callback)
		: base(callback, null)
    {
    }
	
	/// <summary>
	/// 通信結果を返します。
	/// </summary>
	/// <param name="result">API通信結果</param>
	/// <returns>通信結果</returns>
    protected override IList<CoinItemDto> GetResult(VFJsonDictionary result)
    {
        // Stored on the session before the list is built; it is 0 when the key is missing.
        SessionManager.Shop.CoinLimit = result.GetInt(JsonKey.coin_limit, 0);
		
		List<CoinItemDto> coinItemDtoList = new List<CoinItemDto>();
		
		VFJsonDictionary payment_limit_list_dic = result.GetJsonDic(JsonKey.payment_limit_list);
		
		int total_payment_in_month = result.GetInt(JsonKey.total_payment_in_month, 0);
		
        // 決済タイプのリスト
        Dictionary<int, int> paymentTypeLimits = new Dictionary<int, int>();
        // Each key is a payment type number parsed with int.Parse, so a non-numeric key throws. A
        // repeated number makes Add throw. The indexer lookup that follows throws
        // KeyNotFoundException if the session's PaymentLimitType has no entry.
        foreach (string keyList in payment_limit_list_dic.Keys) 
        {
            paymentTypeLimits.Add(int.Parse(keyList), payment_limit_list_dic.GetInt(keyList, 0));
        }

        // 購入限度額をセット
        int paymentLimit = paymentTypeLimits[SessionManager.Shop.PaymentLimitType];
		
		VFJsonDictionary coin_item_list_dic = result.GetJsonDic(JsonKey.coin_item_list);
		
		// Items follow the dictionary's key order. Entries for which GetJsonDic returns null are
		// skipped.
		foreach(string coin_item_list_key in coin_item_list_dic.Keys)
		{
			VFJsonDictionary item_list = coin_item_list_dic.GetJsonDic(coin_item_list_key);
			
			if (item_list == null)
			{
				continue;
			}
			
			coinItemDtoList.Add( this.CreateCoinItemList(item_list, paymentLimit, total_payment_in_month));
        }
		
        return coinItemDtoList;
    }
	
	private CoinItemDto CreateCoinItemList(VFJsonDictionary json, int paymentLimit, int total_payment_in_month)
	{
		CoinItemDto dto = new CoinItemDto();
		
		// Worked example of the purchase check after this line: with a limit of 10000 and a price
		// of 1200, a month total of 8000 passes because 8800 >= 8000, while a total of 9000 fails.
		// A missing price counts as 0.
		dto.ProductId = json.GetString(JsonKey.product_number, string.Empty);
  
        // プロ殺規制の判定　「購入可能フラグ　かつ　購入限度額 − 商品金額が、決済時点での当月購入額以上」ならば購入可
		dto.IsPurchase = json.GetBool(JsonKey.purchase_flag, false) && paymentLimit - json.GetInt(JsonKey.price, 0) >= total_payment_in_month;

		
		// The icon is set only when a name is given. ".png" is appended unless the name already
		// contains ".png" anywhere, so "coin01" becomes "coin01.png".
		if(!string.IsNullOrEmpty(json.GetString(JsonKey.icon, string.Empty)))
		{
			dto.Icon =
				new DlTexture(
					json.GetString(JsonKey.icon, string.Empty).Contains (".png") 
						? json.GetString(JsonKey.icon, string.Empty)
						: json.GetString(JsonKey.icon, string.Empty) + ".png"
				);
		}
		
		// The price is read again here for display and is 0 when missing, the same value the
		// purchase check used.
		dto.Price = json.GetInt(JsonKey.price, 0);
		
		dto.CoinRateName = json.GetString(JsonKey.name, string.Empty);
		dto.Caption = json.GetString(JsonKey.caption, string.Empty);

		dto.AnalyticsToken = json.GetString(JsonKey.analytics_token, string.Empty);
		
		return dto;
	}
}
