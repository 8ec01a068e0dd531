/*
 * Fetches the live effects that belong to one effect set and returns them as SearchEffectDto
 * objects in sort order. The set id given to the constructor is the only query parameter.
 * GetResult maps each row through CreateDto into a list, which is empty when nothing matches.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// エフェクト設定一覧情報のDatabaseアクセスクラス
/// </summary>
public class SearchEffectListDao: AbstractVFSqliteSelectDao<IList<SearchEffectDto>>
{
    /// <summary>
    /// エフェクト情報のカラム名
	/// レイアウト名 + '__' + カラム名
	/// 英数字(アンダースコア含む)のみで入力すること
    /// </summary>
    private enum Key
    {
		/// <summary>
		/// エフェクト情報_m_effect_set_id
		/// </summary>
		m_effect_set__m_effect_set_id,

		/// <summary>
		/// エフェクト情報_名前
		/// </summary>
		m_effect_set__caption,

		/// <summary>
		/// エフェクト情報_m_effect_id
		/// </summary>
		m_effect__m_effect_id,

		/// <summary>
		/// エフェクト情報_名前
		/// </summary>
		m_effect__caption,

		/// <summary>
		/// エフェクト情報_effect_type
		/// </summary>
		m_effect__effect_type,
    }

	private IList<object> _ParamList = new List<object>();

	public SearchEffectListDao(IVFResource dbFile, System.Action<IList<SearchEffectDto>> callback, 
		int setId):base(dbFile, callback)
	{		
		// Bound to the ? that filters m_effect by its set id.
		_ParamList.Add (setId);
	}
	
	/// <summary>
	/// Rows are ordered by sort_number, with the effect id breaking ties, and GetResult keeps that
	/// order.
	/// </summary>
	protected override string Query
    {
    	get{
			//Query文を返す    
    		return @"
SELECT
    `m_effect_set`.`m_effect_set_id` AS `m_effect_set__m_effect_set_id`,
    `m_effect_set`.`caption`         AS `m_effect_set__caption`,
    `m_effect`.`m_effect_id`         AS `m_effect__m_effect_id`,
    `m_effect`.`caption`             AS `m_effect__caption`,
    `m_effect`.`effect_type`         AS `m_effect__effect_type`
FROM `m_effect_set`
LEFT JOIN `m_effect`
    ON `m_effect`.`m_effect_set_id` = `m_effect_set`.`m_effect_set_id`
WHERE
        `m_effect`.`m_effect_set_id` = ?
    AND `m_effect_set`.`del_flag` = 0
    AND `m_effect`.`del_flag` = 0
ORDER BY
    `m_effect`.`sort_number` ASC,
    `m_effect`.`m_effect_id` ASC;";
		}
    } 

    protected override IList<object> ParamList{
		get{
			//引数がある場合、ここにListで渡す
			return _ParamList;
		}
	}

	protected override IList<SearchEffectDto> GetResult(IList<VFJsonDictionary> result)
	{
		List<SearchEffectDto> ins = new List<SearchEffectDto>();
		
		foreach (VFJsonDictionary record in result) {
            ins.Add(CreateDto(record));
		}
		return ins;
	}

	private SearchEffectDto CreateDto(VFJsonDictionary record) 
	{
		// Only the effect id and the effect type are set on the DTO; a missing type falls back to
		// 0 before the cast to SearchEffectType, and a missing id also becomes 0.
		SearchEffectDto dto = new SearchEffectDto();

		dto.Id = record.GetInt(Key.m_effect__m_effect_id, 0);
		dto.Type = (SearchEffectType)record.GetInt(Key.m_effect__effect_type, 0);
		
		return dto;
	}
}
