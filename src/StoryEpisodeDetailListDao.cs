/*
 * Builds StoryShopEpisodeDetailDto entries in one of two modes. The mode depends on which list the
 * response contains. With epilogue_list, each epilogue entry is mapped and an optional
 * epilogue_set entry is appended last. Otherwise each entry of episode_list is mapped. Both modes
 * share CreateStoryShopEpisodeDetailDto, so rate ids that do not apply to an entry stay 0.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ストーリーエピソード詳細リストデータアクセスオブジェクト
/// </summary>
public class StoryEpisodeDetailListDao : AbstractVFHttpConnectDicDao<IList<StoryShopEpisodeDetailDto>>
{
    public StoryEpisodeDetailListDao(System.Action<IList<StoryShopEpisodeDetailDto>> callback) : base( callback)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryEpisodeDetailList; }
    }

    protected override IList<StoryShopEpisodeDetailDto> GetResult( VFJsonDictionary result )
    {
		IList<StoryShopEpisodeDetailDto> list = new List<StoryShopEpisodeDetailDto>();
		// The presence of epilogue_list decides the mode; episode_list is ignored whenever it
		// exists.
		VFJsonDictionary dic = result.GetJsonDic( JsonKey.epilogue_list );
		if( dic != null )
		{
			// エピローグ
			foreach( string key in dic.Keys )
			{
				VFJsonDictionary json = dic.GetJsonDic( key );
				if( json == null ) continue;
				StoryShopEpisodeDetailDto Dto = CreateStoryShopEpisodeDetailDto( json );
				list.Add( Dto );
			}

			// 続きから
			VFJsonDictionary dicEpiSet = result.GetJsonDic( JsonKey.epilogue_set );
			if ( dicEpiSet != null )
			{
				StoryShopEpisodeDetailDto Dto = CreateStoryShopEpisodeDetailDto( dicEpiSet );
				list.Add( Dto );
			}
		}
		else
		{
			// エピソード
			VFJsonDictionary dicEpi = result.GetJsonDic( JsonKey.episode_list );
			// Entries that are not objects are skipped in both modes.
			if ( dicEpi != null )
			{
				foreach( string key in dicEpi.Keys )
				{
					VFJsonDictionary json = dicEpi.GetJsonDic( key );
					if( json == null ) continue;
					StoryShopEpisodeDetailDto Dto = CreateStoryShopEpisodeDetailDto( json );
					list.Add( Dto );
				}
			}
			else
			{
				// Null is returned only when neither list exists; a present list whose entries are
				// all skipped gives an empty list.
				return null;
			}
		}
        return list;
    }

	private StoryShopEpisodeDetailDto CreateStoryShopEpisodeDetailDto( VFJsonDictionary json )
	{
		StoryShopEpisodeDetailDto dto = new StoryShopEpisodeDetailDto();
		dto.EpisodeRateId = json.GetInt( JsonKey.m_episode_rate_id, 0 );
		dto.EpilogueRateId = json.GetInt( JsonKey.m_epilogue_rate_id, 0 );
		dto.EpilogueSetRateId = json.GetInt( JsonKey.m_epilogue_set_rate_id, 0 );
		dto.CoinCount = json.GetInt( JsonKey.coin_count, 0 );
		dto.Name = json.GetString( JsonKey.name, string.Empty );
		dto.Caption = json.GetString( JsonKey.caption, string.Empty );
		// エピソードアイコンテクスチャ
		string episodeTxName = json.GetString( JsonKey.icon_image_file_name, string.Empty ); ;
		if ( !string.IsNullOrEmpty( episodeTxName ) )
		{
			// An icon name without ".png" gets it appended, for example "ep_3" becomes "ep_3.png".
			dto.Icon = new DlTexture( episodeTxName.Contains( ".png" ) ? episodeTxName : episodeTxName + ".png" );		
		}
		dto.IsPurchasedOrCleared = json.GetBool( JsonKey.is_purchased_or_cleared, false );

		return dto;
	}

    private enum JsonKey
    {
        episode_list,
		epilogue_list,
		m_episode_rate_id,
		m_epilogue_rate_id,
		coin_count,
		name,
		caption,
		icon_image_file_name,
		is_purchased_or_cleared,
		epilogue_set,
		m_epilogue_set_rate_id,
    }
}
