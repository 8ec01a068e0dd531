/*
 * Loads the motedo shop item list. Each nested entry under motedo_item_list becomes one
 * MotedoShopDto in the returned list, while the monthly purchase cap is written to
 * SessionManager.Shop.MotedoLimit rather than returned.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>もてどショップ一覧取得通信用DAO</summary>
public class MotedoShopDao : AbstractVFHttpConnectDicDao<IList<MotedoShopDto>>
{

	#region Json用キー
	/// <summary>Json用キー</summary>
	private enum JsonKey
	{
		/// <summary>1ヶ月間のもてど購入上限数</summary>
		motedo_limit,
		/// <summary>もてどショップ一覧</summary>
		motedo_item_list,
		/// <summary>もてど販売レートID</summary>
		m_motedo_rate_id,
		/// <summary>コイン数</summary>
		coin_number,
		/// <summary>もてど交換数</summary>
		motedo_number,
		/// <summary>商品タイトル</summary>
		name,
		/// <summary>紹介文</summary>
		caption,
		/// <summary>アイコン画像ファイル名</summary>
		icon_image_file_name,
		/// <summary>購入済みフラグ</summary>
		purchase_flag,
	}
	#endregion

	public MotedoShopDao(Action<IList<MotedoShopDto>> callback) : base(callback) { }

	protected override IVFCgi Cgi { get { return WebCgi.MotedoShopList; } }

	protected override IList<MotedoShopDto> GetResult(VFJsonDictionary result)
	{
		List<MotedoShopDto> dtoList = new List<MotedoShopDto>();

		var json = result.GetJsonDic(JsonKey.motedo_item_list);
		// The foreach is the body of this braceless if. When the list section is null the loop is
		// skipped and an empty list is returned, but MotedoLimit is still set below. Items follow
		// the order of Keys, not SortedKeys.
		if (json != null)
		foreach (string key in json.Keys)
		{
			var dto = json.GetJsonDic(key);
			// Entries for which GetJsonDic returns null are skipped rather than ending the parse.
			if (dto == null)
			{
				continue;
			}
			dtoList.Add(CreateMotedoList(dto));
		}

		SessionManager.Shop.MotedoLimit = result.GetInt(JsonKey.motedo_limit);

		return dtoList;
	}

	private MotedoShopDto CreateMotedoList(VFJsonDictionary json)
	{
		var dto = new MotedoShopDto();
		dto.MotedoRateId   = json.GetInt(JsonKey.m_motedo_rate_id);
		dto.CoinNumber     = json.GetInt(JsonKey.coin_number);
		dto.MotedoNumber   = json.GetInt(JsonKey.motedo_number);
		dto.Name           = json.GetString(JsonKey.name, string.Empty);
		dto.Caption        = json.GetString(JsonKey.caption, string.Empty);
		// ".png" is appended unless the name already contains it, so "coin_pack" becomes
		// "coin_pack.png".
		dto.Icon           = new DlTexture(json.GetString(JsonKey.icon_image_file_name, string.Empty).Contains(".png") ? json.GetString(JsonKey.icon_image_file_name, string.Empty) : json.GetString(JsonKey.icon_image_file_name, string.Empty) + ".png");
		dto.IsPurchase     = json.GetBool(JsonKey.purchase_flag);
		return dto;
	}
}
