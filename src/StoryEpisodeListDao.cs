/*
 * Fetches the story episode list and maps each object under episode_list to a StoryShopEpisodeDto.
 * Each DTO carries the episode id, type id, name, open flag and summary index.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ストーリーエピソードリストデータアクセスオブジェクト
/// </summary>
public class StoryEpisodeListDao : AbstractVFHttpConnectDicDao<IList<StoryShopEpisodeDto>>
{
    public StoryEpisodeListDao(System.Action<IList<StoryShopEpisodeDto>> callback) : base( callback)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryEpisodeList; }
    }

    protected override IList<StoryShopEpisodeDto> GetResult( VFJsonDictionary result )
    {
		IList<StoryShopEpisodeDto> list = new List<StoryShopEpisodeDto>();
		VFJsonDictionary dicEpi = result.GetJsonDic( JsonKey.episode_list );
		// A response without episode_list yields null, while a list with no object entries yields
		// an empty list.
		if ( dicEpi == null ) return null; 
		
		// Output order follows dicEpi.Keys, and the keys themselves are not kept.
		foreach( string key in dicEpi.Keys )
		{
			VFJsonDictionary json = dicEpi.GetJsonDic( key );
			// Non-object entries are skipped.
			if( json == null ) continue;
			StoryShopEpisodeDto Dto = CreateStoryShopEpisodeDto( json );
			list.Add( Dto );
		}
        return list;
    }

	private StoryShopEpisodeDto CreateStoryShopEpisodeDto( VFJsonDictionary json )
	{
		StoryShopEpisodeDto dto = new StoryShopEpisodeDto();
		// Missing ids and the summary index default to 0, the name to empty and the open flag to
		// false.
		dto.EpisodeId = json.GetInt( JsonKey.m_episode_id, 0 );
		dto.EpisodeTypeId = json.GetInt( JsonKey.m_episode_type_id, 0 );
		dto.Name = json.GetString( JsonKey.name, string.Empty );
		dto.EpisodeOpenFlag = json.GetBool( JsonKey.episode_open_flag, false );
		dto.SummaryIndex = json.GetInt( JsonKey.summary_index, 0 );

		return dto;
	}

    private enum JsonKey
    {
        episode_list,
		m_episode_id,
		m_episode_type_id,
		name,
		episode_open_flag,
		summary_index,
    }
}
