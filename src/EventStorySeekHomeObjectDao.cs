/*
 * Loads every row of m_home_object and converts each row into a StorySeekEventHomeObjectDto. Each
 * DTO holds the display position, type, texture, evidence id, name, depth, position, rotation,
 * taken-out state and forward group id. The reader mirrors the forward-object reader column for
 * column, adds display_position and reads forward_group_id last. It plugs into
 * AbstractVFSqliteSelectDao through Query, an empty ParamList and GetResult. GetResult sends each
 * row through CreateDto in query order, and with no ORDER BY that order is whatever SQLite
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using LANNEZO.Core;
using LANNEZO.Sqlite;

public class EventStorySeekHomeObjectDao : AbstractVFSqliteSelectDao<List<StorySeekEventHomeObjectDto>>
{
	/// <summary>
	/// Stays empty because the query binds no placeholders.
	/// </summary>
	private List<object> _ParamList = new List<object>();
	
	/**
	 * コンストラクタ
	 * @param   dbFile              DBファイル
	 * @param   callback            コールバック定義
	 * @return  なし
	 */
	public EventStorySeekHomeObjectDao(IVFResource dbFile, Action<List<StorySeekEventHomeObjectDto>> callback) : base(dbFile, callback, null)
	{
	}
	
	/**
	 * 発行するクエリー
	 */
	protected override string Query
	{
		get
		{
			StringBuilder queryBuilder = new StringBuilder();
			
			// There is no WHERE, so every row of m_home_object is returned, including any carrying
			// a flag column not selected here. Aliases follow table__column to match the Key enum
			// names.
			queryBuilder.Append(@"
SELECT
    `m_home_object`.`m_home_object_id`           			AS `m_home_object__m_home_object_id`,
    `m_home_object`.`display_position`      				AS `m_home_object__display_position`,
    `m_home_object`.`object_type`        				    AS `m_home_object__object_type`,
    `m_home_object`.`texture_name`          				AS `m_home_object__texture_name`,
    `m_home_object`.`evidence_id`              				AS `m_home_object__evidence_id`,
    `m_home_object`.`object_name`             				AS `m_home_object__object_name`,
    `m_home_object`.`depth`           	    				AS `m_home_object__depth`,
    `m_home_object`.`position_x`            				AS `m_home_object__position_x`,
    `m_home_object`.`position_y`            				AS `m_home_object__position_y`,
    `m_home_object`.`rotation`              				AS `m_home_object__rotation`,
    `m_home_object`.`is_take_out`         					AS `m_home_object__is_take_out`,
    `m_home_object`.`forward_group_id`    					AS `m_home_object__forward_group_id`
FROM
    `m_home_object`
			");
			return queryBuilder.ToString();
		}
	}
	
	/**
	 * プレースホルダーにアサインする値のリストを受け継がせる
	 */
	protected override IList<object> ParamList
	{
		get { return this._ParamList; }
	}
	
	/**
	 * クエリー結果→DTOへ変換
	 * @param   result              クエリー結果
	 * @return  クエリー結果→DTOリスト
	 */
	protected override List<StorySeekEventHomeObjectDto> GetResult(IList<VFJsonDictionary> result)
	{
		// One DTO per row in query order; an empty result yields an empty list, not null.
		List<StorySeekEventHomeObjectDto> retsult = new List<StorySeekEventHomeObjectDto>();
		foreach (VFJsonDictionary record in result) {
			retsult.Add (this.CreateDto (record));
		}
		
		return retsult;
	}
	
	/**
	 * クエリー結果→DTOへ変換
	 * @param   record  クエリー結果
	 * @return  DTO
	 */
	private StorySeekEventHomeObjectDto CreateDto(VFJsonDictionary record)
	{
		// Fields fall back to 0, 0f, false or an empty string when the row has no value.
		// display_position and forward_group_id are plain ints with default 0. object_type is cast
		// without a range check, so any stored number becomes an ObjectType value.
		StorySeekEventHomeObjectDto resultDto = new StorySeekEventHomeObjectDto();
		// m_home_object_id
		resultDto.mHomeObjectId = record.GetInt( Key.m_home_object__m_home_object_id, 0 );
		// display_position
		resultDto.DisplayPosition = record.GetInt( Key.m_home_object__display_position, 0 );
		/// 種類.
		resultDto.ObjectType =  (StorySeekEvent.ObjectType)record.GetInt( Key.m_home_object__object_type, 0 );
		// texture_name
		string textureName = record.GetString( Key.m_home_object__texture_name, string.Empty );
		// An empty texture name is stored as null: "" gives null and "lamp" stays "lamp".
		resultDto.TextureName = !string.IsNullOrEmpty( textureName ) ? textureName : null;
		// 証拠ID.
		resultDto.EvidenceId = record.GetInt( Key.m_home_object__evidence_id, 0 );
		// オブジェクト名.
		string objectName= record.GetString( Key.m_home_object__object_name, string.Empty );
		// The same empty-to-null rule applies to the object name.
		resultDto.ObjectName = !string.IsNullOrEmpty( objectName ) ? objectName : null;
		// 表示順.
		resultDto.Depth = record.GetInt( Key.m_home_object__depth, 0 );
		// positionX
		resultDto.PositionX = record.GetFloat( Key.m_home_object__position_x, 0);
		// positionY
		resultDto.PositionY = record.GetFloat( Key.m_home_object__position_y, 0);
		// rotation
		resultDto.Rotation = record.GetFloat( Key.m_home_object__rotation, 0.0f);
		// 取り出し済み.
		resultDto.IsTakeOut = record.GetBool( Key.m_home_object__is_take_out, false );
		// forward_group_id
		resultDto.ForwardGroupId = record.GetInt( Key.m_home_object__forward_group_id, 0 );
		
		return resultDto;
	}
	
	
	/**
	 * クエリー結果キー定義
	 */
	private enum Key {
		
		/** m_home_object.m_home_object_id */
		m_home_object__m_home_object_id,
		
		/** m_home_object.display_position */
		m_home_object__display_position,
		
		/** m_home_object.object_type */
		m_home_object__object_type,
		
		/** m_home_object.texture_name */
		m_home_object__texture_name,
		
		/** m_home_object.evidence_id */
		m_home_object__evidence_id,
		
		/** m_home_object.object_name */
		m_home_object__object_name,
		
		/** m_home_object.depth */
		m_home_object__depth,
		
		/** m_home_object.position_x */
		m_home_object__position_x,
		
		/** m_home_object.position_y */
		m_home_object__position_y,
		
		/** m_home_object.rotation */
		m_home_object__rotation,
		
		/** m_home_object.is_take_out */
		m_home_object__is_take_out,
		
		/** m_home_object.forward_group_id */
		m_home_object__forward_group_id,
	}
}
