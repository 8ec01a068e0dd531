/*
 * Turns the file gain response into one OtokoFileGainDto for each element of get_chara_file_list,
 * each with thumbnail, rarity, title, acquisition condition and ungained count. Collection
 * level-up data is read only when that entry's show_zukan_level_up_flag is set.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// オトコファイル入手で通信を行う。
/// </summary>
public class CharaFileGainDao : AbstractVFHttpConnectDicDao<IList<OtokoFileGainDto>>
{
	/// <summary>
	/// Cgiを返します。
	/// </summary>
	protected override IVFCgi Cgi
	{
		get { return WebCgi.CharaFileGain; }
	}

	/// <summary>
	/// オトコファイル入手のコンストラクタです。
	/// </summary>
	/// <param name="callback">結果返却先</param>
	public CharaFileGainDao(Action<IList<OtokoFileGainDto>> callback)
		: base(callback, null)
	{
	}

	/// <summary>
	/// 通信結果を返します。
	/// </summary>
	/// <param name="result">API通信結果</param>
	/// <returns>通信結果</returns>
	protected override IList<OtokoFileGainDto> GetResult(VFJsonDictionary result)
	{
		// An empty response gives null. Otherwise the list keeps the array's order and has one DTO
		// for each element.
		if (result.Count == 0)
		{
			return null;
		}

		int i;
		VFJsonArray getCharaFileJsonArray = result.GetJsonArray(Key.get_chara_file_list);
		IList<OtokoFileGainDto> dtoList = new List<OtokoFileGainDto>();

		for (i = 0; i < getCharaFileJsonArray.Count; i++)
		{
			dtoList.Add(this.CreateDto(getCharaFileJsonArray.GetJsonDic(i)));
		}

		return dtoList;
	}
	
	/// <summary>
	/// json文を受けdtoを作成します。
	/// </summary>
	/// <param name="dic">json</param>
	/// <returns>dto</returns>
	private OtokoFileGainDto CreateDto(VFJsonDictionary dic)
	{
		OtokoFileGainDto dto = new OtokoFileGainDto();
        // Only the thumbnail becomes a DlTexture and only the title becomes a VFMessage. The
        // condition stays a plain string.
        dto.Thumbnail = new DlTexture(dic.GetString(Key.thumbnail_image_file_name, string.Empty));
		dto.Rarity = dic.GetInt(Key.rarity, 0);
        dto.FileTitle = new VFMessage(dic.GetString(Key.title, string.Empty));
		dto.GetCondition = dic.GetString(Key.get_condition, string.Empty);
		dto.UnGainCount = dic.GetInt(Key.ungain_chara_file_count, 0);
		dto.ShowZukanLevelUpFlag = dic.GetBool(Key.show_zukan_level_up_flag, false);
		// When show_zukan_level_up_flag is false, the background and both level fields keep the
		// DTO's defaults.
		if(dto.ShowZukanLevelUpFlag)
		{
			// A true is_chara_file_get_level picks the special popup background; false or missing
			// picks the normal one.
			dto.ZukanLevelUpBackground = dic.GetBool(Key.is_chara_file_get_level, false) ? MyPageTexture.ZukanLevelUpPopupBGSpecal : MyPageTexture.ZukanLevelUpPopupBGNormal;
			dto.CurrentLevel = dic.GetInt(Key.collection_level, 0);
			dto.PreviousLevel = dic.GetInt(Key.previous_collection_level, 0);
		}
		return dto;
	}

	private enum Key
	{
		get_chara_file_list,
		thumbnail_image_file_name,
		rarity,
		title,
		get_condition,
		ungain_chara_file_count,
		show_zukan_level_up_flag,
		collection_level,
		previous_collection_level,
		is_chara_file_get_level
	}
}
