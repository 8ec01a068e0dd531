/*
 * Fetches doubt-part status for a popup with both indicator properties overridden to false.
 * GetResult puts the title, motedo sum and milume total on the static StatusPopupBuildHelper. It
 * then builds one StatusPopupDoubtPartStatusDto per key of episode_list. Each key maps to an array
 * whose entries CreateStatusDto folds into that same DTO, so one DTO gathers up to four end-clear
 * flags.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ステータスポップアップ(疑念パート)データアクセスオブジェクト
/// </summary>
public class StatusPopupDoubtPartDao : AbstractVFHttpConnectDicDao<IList<StatusPopupDoubtPartStatusDto>>
{
    public StatusPopupDoubtPartDao(System.Action<IList<StatusPopupDoubtPartStatusDto>> callback) : base(callback)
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
        get { return WebCgi.StatusPopupDoubtPart; }
    }

    protected override IList<StatusPopupDoubtPartStatusDto> GetResult( VFJsonDictionary result )
    {
		IList<StatusPopupDoubtPartStatusDto> liet = new List<StatusPopupDoubtPartStatusDto>();		

		// ステータスポップアップ ビルドヘルパーセット
		StatusPopupBuildHelper.Title = result.GetString( JsonKey.title, string.Empty );
		StatusPopupBuildHelper.MotedoScore = result.GetInt( JsonKey.sum_motedo, 0 );
		StatusPopupBuildHelper.TotalMilume = result.GetInt( JsonKey.total_milume, 0 );

		VFJsonDictionary dic = result.GetJsonDic( JsonKey.episode_list );
		// List order follows dic.Keys, and the key string is used only to look up its array.
		foreach( string epilogueTypeId in dic.Keys )
		{
			StatusPopupDoubtPartStatusDto dto = new StatusPopupDoubtPartStatusDto();
			VFJsonArray arry = dic.GetJsonArray( epilogueTypeId );
			for( int i = 0, max = arry.Count; i < max; i++ )
			{
				VFJsonDictionary json = arry.GetJsonDic( i );
				if( json == null ) continue;
				// The same DTO instance is passed in and returned, so a later entry with the same
				// epilogue_type overwrites an earlier one.
				dto = CreateStatusDto( json, dto );
			}
			liet.Add( dto );
		}

        return liet;
    }

	private StatusPopupDoubtPartStatusDto CreateStatusDto(VFJsonDictionary json, StatusPopupDoubtPartStatusDto dto )
	{
		int epilogueTypeId = json.GetInt( JsonKey.epilogue_type, 0 );
		bool clearFlag = json.GetBool( JsonKey.clear_flag, false );
		// For example {epilogue_type: 3, clear_flag: true} sets IsLoveEndClear to true. Types
		// other than 1 to 4 change nothing, and a missing epilogue_type reads as 0, which also
		// falls to default.
		switch ( epilogueTypeId )
		{
		case 1:
			if( clearFlag )
			{
				dto.IsTrueEndClear = true;
			}
			else
			{
				dto.IsTrueEndClear = false;
			}
			break;
		case 2:
			if( clearFlag )
			{
				dto.IsSecretEndClear = true;
			}
			else
			{
				dto.IsSecretEndClear = false;
			}
			break;
		case 3:
			if( clearFlag )
			{
				dto.IsLoveEndClear = true;
			}
			else
			{
				dto.IsLoveEndClear = false;
			}
			break;
		case 4:
			if( clearFlag )
			{
				dto.IsDameoEndClear = true;
			}
			else
			{
				dto.IsDameoEndClear = false;
			}
			break;
		default:
			break;
		}
		return dto;
	}

    private enum JsonKey
    {
		title, 
		sum_motedo,
		total_milume,
		episode_list,
		epilogue_type,
		clear_flag,
    }
}
