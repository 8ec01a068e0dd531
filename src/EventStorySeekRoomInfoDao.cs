/*
 * Reads m_room_info and builds a single StorySeekEventRoomInfoDto holding the start display
 * position and the loop flag, both taken from the first row returned. It plugs into
 * AbstractVFSqliteSelectDao through Query, an empty ParamList and GetResult.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using LANNEZO.Core;
using LANNEZO.Sqlite;

public class EventStorySeekRoomInfoDao : AbstractVFSqliteSelectDao<StorySeekEventRoomInfoDto>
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
	public EventStorySeekRoomInfoDao(IVFResource dbFile, Action<StorySeekEventRoomInfoDto> callback) : base(dbFile, callback, null)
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
			
			// With no WHERE and no ORDER BY, GetResult uses whichever row SQLite returns first.
			queryBuilder.Append(@"
SELECT
    `m_room_info`.`m_room_info_id`  		AS `m_room_info__m_room_info_id`,
    `m_room_info`.`start_display_position` 	AS `m_room_info__start_display_position`,
    `m_room_info`.`is_loop`        			AS `m_room_info__is_loop`
FROM
    `m_room_info`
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
	 * @return  先頭レコードから作成したDTO
	 */
	protected override StorySeekEventRoomInfoDto GetResult(IList<VFJsonDictionary> result)
	{
		// Only result[0] is read and any further rows are ignored. StartPosition defaults to 0 and
		// IsLoop to false when the row has no value.
		StorySeekEventRoomInfoDto retsult = new StorySeekEventRoomInfoDto();
		retsult.StartPosition = result[0].GetInt( Key.m_room_info__start_display_position, 0 );
		retsult.IsLoop = result[0].GetBool( Key.m_room_info__is_loop, false );
		return retsult;
	}
	
	
	/**
	 * クエリー結果キー定義
	 */
	private enum Key {
		
		/** m_room_info.start_display_position */
		m_room_info__start_display_position,

		/** m_room_info.is_loop */
		m_room_info__is_loop,
	}
}
