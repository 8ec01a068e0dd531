/*
 * Loads every row of m_forward_object, with no filter and no ORDER BY, and turns each row into a
 * StorySeekEventForwardObjectDto. Each DTO describes a placeable object: its group, type, texture,
 * evidence id, name, depth, position, rotation and taken-out state. The SQL text, an empty
 * parameter list and the per-row conversion are overrides of AbstractVFSqliteSelectDao, whose
 * callback is typed to receive the list GetResult returns. GetResult maps the rows one by one
 * through CreateDto, so the list has the same count and order as the rows the query yields.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using LANNEZO.Core;
using LANNEZO.Sqlite;

public class EventStorySeekForwardObjectDao : AbstractVFSqliteSelectDao<List<StorySeekEventForwardObjectDto>>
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
	public EventStorySeekForwardObjectDao(IVFResource dbFile, Action<List<StorySeekEventForwardObjectDto>> callback) : base(dbFile, callback, null)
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
			
			// With no WHERE and no ORDER BY, every row comes back in whatever order SQLite yields.
			// The table__column aliases are spelled to match the Key enum members that CreateDto
			// reads with.
			queryBuilder.Append(@"
SELECT
    `m_forward_object`.`m_forward_object_id`           			AS `m_forward_object__m_forward_object_id`,
    `m_forward_object`.`forward_group_id`      					AS `m_forward_object__forward_group_id`,
    `m_forward_object`.`object_type`        				    AS `m_forward_object__object_type`,
    `m_forward_object`.`texture_name`          					AS `m_forward_object__texture_name`,
    `m_forward_object`.`evidence_id`              				AS `m_forward_object__evidence_id`,
    `m_forward_object`.`object_name`             				AS `m_forward_object__object_name`,
    `m_forward_object`.`depth`           	    				AS `m_forward_object__depth`,
    `m_forward_object`.`position_x`            					AS `m_forward_object__position_x`,
    `m_forward_object`.`position_y`            					AS `m_forward_object__position_y`,
    `m_forward_object`.`rotation`              					AS `m_forward_object__rotation`,
    `m_forward_object`.`is_take_out`         					AS `m_forward_object__is_take_out`
FROM
    `m_forward_object`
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
	protected override List<StorySeekEventForwardObjectDto> GetResult(IList<VFJsonDictionary> result)
	{
		// Unlike the chat talk list reader, an empty result here yields an empty list rather than
		// null.
		List<StorySeekEventForwardObjectDto> retsult = new List<StorySeekEventForwardObjectDto>();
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
	private StorySeekEventForwardObjectDto CreateDto(VFJsonDictionary record)
	{
		// Every field gets a typed default (0, 0f, false or an empty string) when the row has no
		// value. object_type is cast to StorySeekEvent.ObjectType without a range check: a stored
		// 7 becomes (ObjectType)7 even if no member has that value, and a missing value becomes 0.
		StorySeekEventForwardObjectDto resultDto = new StorySeekEventForwardObjectDto();
		// m_forward_object_id
		resultDto.mForwardObjectId = record.GetInt( Key.m_forward_object__m_forward_object_id, 0 );
		// forward_group_id
		resultDto.ForwardGroupId = record.GetInt( Key.m_forward_object__forward_group_id, 0 );
		/// 種類.
		resultDto.ObjectType =  (StorySeekEvent.ObjectType)record.GetInt( Key.m_forward_object__object_type, 0 );
		// texture_name
		string textureName = record.GetString( Key.m_forward_object__texture_name, string.Empty );
		// An empty texture name is stored as null, so callers must test TextureName for null, not
		// for "". For example, "" becomes null and "box" stays "box".
		resultDto.TextureName = !string.IsNullOrEmpty( textureName ) ? textureName : null;
		// 証拠ID.
		resultDto.EvidenceId = record.GetInt( Key.m_forward_object__evidence_id, 0 );
		// オブジェクト名.
		string objectName= record.GetString( Key.m_forward_object__object_name, string.Empty );
		// The object name follows the same rule: empty becomes null, anything else is kept.
		resultDto.ObjectName = !string.IsNullOrEmpty( objectName ) ? objectName : null;
		// 表示順.
		resultDto.Depth = record.GetInt( Key.m_forward_object__depth, 0 );
		// positionX
		resultDto.PositionX = record.GetFloat( Key.m_forward_object__position_x, 0);
		// positionY
		resultDto.PositionY = record.GetFloat( Key.m_forward_object__position_y, 0);
		// rotation
		resultDto.Rotation = record.GetFloat( Key.m_forward_object__rotation, 0.0f);
		// 取り出し済み.
		resultDto.IsTakeOut = record.GetBool( Key.m_forward_object__is_take_out, false );
		
		return resultDto;
	}
	
	
	/**
	 * クエリー結果キー定義
	 */
	private enum Key {
		
		/** m_forward_object.m_forward_object_id */
		m_forward_object__m_forward_object_id,
		
		/** m_forward_object.forward_group_id */
		m_forward_object__forward_group_id,
		
		/** m_forward_object.object_type */
		m_forward_object__object_type,
		
		/** m_forward_object.texture_name */
		m_forward_object__texture_name,
		
		/** m_forward_object.evidence_id */
		m_forward_object__evidence_id,
		
		/** m_forward_object.object_name */
		m_forward_object__object_name,
		
		/** m_forward_object.depth */
		m_forward_object__depth,
		
		/** m_forward_object.position_x */
		m_forward_object__position_x,
		
		/** m_forward_object.position_y */
		m_forward_object__position_y,
		
		/** m_forward_object.rotation */
		m_forward_object__rotation,
		
		/** m_forward_object.is_take_out */
		m_forward_object__is_take_out,
	}
}
