/*
 * Fetches love-part status for a popup with both indicator properties false, and stores the same
 * header fields on StatusPopupBuildHelper as the doubt-part request. The response is nested three
 * levels deep. Each group in episode_love_group_list becomes an episode DTO with an optional icon.
 * The types under every group's episode_type become one flat list of type DTOs. Each type DTO
 * holds a release flag, a character icon and chapters taken from episode.chapter_list.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ステータスポップアップ(恋愛パート)データアクセスオブジェクト
/// </summary>
public class StatusPopupLovePartDao : AbstractVFHttpConnectDicDao<IList<StatusPopupLovePartEpisodeDto>>
{
    public StatusPopupLovePartDao(System.Action<IList<StatusPopupLovePartEpisodeDto>> callback) : base(callback)
    {
    }

    protected override bool IsShowIndicator
    {
        get { return false; }
    }

    protected override bool IsHideIndicator
    {
        get { return false; }
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.StatusPopupLovePart; }
    }

    protected override IList<StatusPopupLovePartEpisodeDto> GetResult( VFJsonDictionary result )
    {
		IList<StatusPopupLovePartEpisodeDto> liet = new List<StatusPopupLovePartEpisodeDto>();		

		// ステータスポップアップ ビルドヘルパーセット
		StatusPopupBuildHelper.Title = result.GetString( JsonKey.title, string.Empty );
		StatusPopupBuildHelper.MotedoScore = result.GetInt( JsonKey.sum_motedo, 0 );
		StatusPopupBuildHelper.TotalMilume = result.GetInt( JsonKey.total_milume, 0 );

		VFJsonDictionary dic = result.GetJsonDic( JsonKey.episode_love_group_list );
		// Without a group list the result is an empty list, not null.
		if ( dic != null )
		{
			foreach( string loveEpisodeId in dic.Keys )
			{
				// One episode DTO is added per group key, in Keys order.
				liet.Add( CreateStatusPopupLovePartEpisodeDto( dic.GetJsonDic( loveEpisodeId ) ) );
			}
		}

        return liet;
    }

	private StatusPopupLovePartEpisodeDto CreateStatusPopupLovePartEpisodeDto( VFJsonDictionary json )
	{
		StatusPopupLovePartEpisodeDto dto = new StatusPopupLovePartEpisodeDto();
		// スタンプテスクチャセット
		string fileName = json.GetString( JsonKey.icon_image_file_name, string.Empty );
		// A name without ".png" gets it appended, so "icon_01" loads as "icon_01.png" while
		// "icon_01.png" is used as is.
		if ( !string.IsNullOrEmpty( fileName ) )
		{
			dto.IconImage = new DlTexture( fileName.Contains( ".png" ) ? fileName : fileName + ".png" );
		}

		// Types from all groups are merged into this one list, and the group keys are dropped.
		IList<StatusPopupLovePartEpisodeTypeDto> epiTypeLiet = new List<StatusPopupLovePartEpisodeTypeDto>();
		VFJsonDictionary dicEpiType = json.GetJsonDic( JsonKey.episode_type_group_list );
		if ( dicEpiType != null )
		{
			foreach( string epiTypeKey in dicEpiType.Keys )
			{

				VFJsonDictionary dic = dicEpiType.GetJsonDic( epiTypeKey );
				// Groups that are missing or lack an episode_type object are skipped without
				// adding anything.
				if( dic == null ) continue;
				VFJsonDictionary epiDic = dic.GetJsonDic( JsonKey.episode_type );
				if( epiDic == null ) continue;
				foreach( string epiChapterKey in epiDic.Keys )
				{
					epiTypeLiet.Add( CreateStatusPopupLovePartEpisodeTypeDto( epiDic.GetJsonDic( epiChapterKey ) ) );
				}
			}
			// EpisodeTypeDtoList is assigned only when episode_type_group_list exists; otherwise
			// it keeps the DTO's default.
			dto.EpisodeTypeDtoList = epiTypeLiet;
		}

		return dto;
	}

	private StatusPopupLovePartEpisodeTypeDto CreateStatusPopupLovePartEpisodeTypeDto( VFJsonDictionary json )
	{
		StatusPopupLovePartEpisodeTypeDto dto = new StatusPopupLovePartEpisodeTypeDto();
		dto.CharacterReleaseFlag = json.GetBool( JsonKey.episode_type_release_flag, false );

		string fileName = json.GetString( JsonKey.small_chara_icon_file_name, string.Empty );
		if ( !string.IsNullOrEmpty( fileName ) )
		{
			// The same ".png" rule as the episode icon applies here.
			dto.CharaIcon = new DlTexture( fileName.Contains( ".png" ) ? fileName : fileName + ".png" );
		}

		IList<StatusPopupLovePartChapterDto> chapterLiet = new List<StatusPopupLovePartChapterDto>();
		VFJsonDictionary dic = json.GetJsonDic( JsonKey.episode );
		if ( dic != null )
		{
			// chapter_list is read as an object keyed per chapter, not as an array.
			VFJsonDictionary arry = dic.GetJsonDic( JsonKey.chapter_list );
			if ( arry != null )
			{
				foreach( string epiChKey in arry.Keys )
				{
					chapterLiet.Add( CreateStatusPopupLovePartChapterDto( arry.GetJsonDic( epiChKey ) ) );
				}
				// ChapterDtoList is set only when both episode and its chapter_list are present.
				dto.ChapterDtoList = chapterLiet;
			}
		}
		
		return dto;
	}

	private StatusPopupLovePartChapterDto CreateStatusPopupLovePartChapterDto( VFJsonDictionary json)
	{
		StatusPopupLovePartChapterDto dto = new StatusPopupLovePartChapterDto();
		// Missing fields default to chapter type 0 and not cleared.
		dto.ChapterTypeId = json.GetInt( JsonKey.m_chapter_type_id, 0 );
		dto.ChapterClearFlag = json.GetBool( JsonKey.chapter_clear_flag, false );
		return dto;
	}

    private enum JsonKey
    {
		title, 
		sum_motedo,
		total_milume,
		episode_love_group_list,
		icon_image_file_name,
		episode_type_group_list,
		episode_type,
		small_chara_icon_file_name, 
		episode_type_release_flag,
		episode,
		chapter_list,
		m_chapter_type_id,
		chapter_clear_flag,
    }
}
