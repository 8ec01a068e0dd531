/*
 * Builds a story map result from a JSON dictionary: four new-info flags go into a shared common
 * part, and each subclass supplies the tab-specific part through GetTabData. Because GetResult is
 * sealed, every subclass reads the same four flags and varies only how the tab data is read.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// ストーリーマップ系Daoの基礎となるクラスです。
/// </summary>
/// 	<typeparam name="T">含まれるタブデータの型</typeparam>
public abstract class AbstractStoryMapDao<T> : AbstractVFHttpConnectDicDao<StoryMapDto<T>>
{
	private enum JsonKey
	{
		doubt_part_new_flag,
		love_part_new_flag,
		event_new_flag,
		recommend_new_flag,
	}

	/// <summary>
	/// コンストラクタです。
	/// </summary>
	/// <param name="callback">通信完了時の処理</param>
	public AbstractStoryMapDao(Action<StoryMapDto<T>> callback)
		: base(callback, null)
	{
	}

	/// <summary>
	/// 通信結果からタブデータを返します。
	/// </summary>
	/// <param name="result">通信結果</param>
	/// <returns>タブデータ</returns>
	protected abstract T GetTabData(VFJsonDictionary result);

	/// <summary>
	/// Sealed so no subclass can skip the common flags. Each flag is false when its key is absent,
	/// and only then is GetTabData called on the same dictionary.
	/// </summary>
	protected sealed override StoryMapDto<T> GetResult(VFJsonDictionary result)
	{
		StoryMapDto<T> mapDto = new StoryMapDto<T>();

		// 共通部分の取得
		StoryMapCommonDto commonDto = new StoryMapCommonDto();
		commonDto.HasDoubtPartNewInfo = result.GetBool((Enum)JsonKey.doubt_part_new_flag, false);
		commonDto.HasLovePartNewInfo = result.GetBool((Enum)JsonKey.love_part_new_flag, false);
		commonDto.HasEventNewInfo = result.GetBool((Enum)JsonKey.event_new_flag, false);
		commonDto.HasRecommendNewInfo = result.GetBool((Enum)JsonKey.recommend_new_flag, false);

		mapDto.CommonDto = commonDto;

		mapDto.TabDataContainer = GetTabData(result);

		return mapDto;
	}
}
