/*
 * Loads every row of m_home_object_message and turns each row into the same
 * StorySeekEventMessageDto type used for forward-object messages, taking mObjectId from
 * m_home_object_id. The query, an empty parameter list and the per-row conversion are overrides of
 * AbstractVFSqliteSelectDao. GetResult keeps the rows in the order they are returned; the query
 * has no ORDER BY, so SortNumber is only carried along, not applied.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using LANNEZO.Core;
using LANNEZO.Sqlite;

public class EventStorySeekHomeObjectMessageDao : AbstractVFSqliteSelectDao<List<StorySeekEventMessageDto>>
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
	public EventStorySeekHomeObjectMessageDao(IVFResource dbFile, Action<List<StorySeekEventMessageDto>> callback) : base(dbFile, callback, null)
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
			
			// m_home_object_id links each message to a row of m_home_object. The aliases match the
			// Key enum members.
			queryBuilder.Append(@"
SELECT
    `m_home_object_message`.`m_home_object_message_id`  AS `m_home_object_message__m_home_object_message_id`,
    `m_home_object_message`.`m_home_object_id`      	AS `m_home_object_message__m_home_object_id`,
    `m_home_object_message`.`body`        				AS `m_home_object_message__body`,
    `m_home_object_message`.`sort_number`       		AS `m_home_object_message__sort_number`,
    `m_home_object_message`.`chara_name`  		  		AS `m_home_object_message__chara_name`,
    `m_home_object_message`.`lwf_file_name`     		AS `m_home_object_message__lwf_file_name`
FROM
    `m_home_object_message`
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
	protected override List<StorySeekEventMessageDto> GetResult(IList<VFJsonDictionary> result)
	{
		// One DTO per row; an empty result yields an empty list.
		List<StorySeekEventMessageDto> retsult = new List<StorySeekEventMessageDto>();
		foreach (VFJsonDictionary record in result) {
			retsult.Add (this.CreateMessageList (record));
		}
		
		return retsult;
	}
	
	/**
	 * クエリー結果→DTOへ変換
	 * @param   record  クエリー結果
	 * @return  DTO
	 */
	private StorySeekEventMessageDto CreateMessageList(VFJsonDictionary record)
	{
		// Body keeps the empty-string default when absent, unlike the forward-object message
		// reader, which turns an empty body into null. Code that handles both kinds sees "" from
		// here and null from there.
		StorySeekEventMessageDto resultDto = new StorySeekEventMessageDto();
		
		// mObjectId
		resultDto.mObjectId = record.GetInt( Key.m_home_object_message__m_home_object_id, 0 );
		// body
		resultDto.Body = record.GetString( Key.m_home_object_message__body, string.Empty );
		// sotrNumber
		resultDto.SortNumber = record.GetInt( Key.m_home_object_message__sort_number, 0 );
		// charaName
		resultDto.CharaName = record.GetString( Key.m_home_object_message__chara_name, string.Empty );
		// lwfFileName
		resultDto.LwfFileName = record.GetString( Key.m_home_object_message__lwf_file_name, string.Empty );
		return resultDto;
	}
	
	
	/**
	 * クエリー結果キー定義
	 */
	private enum Key {
		
		/** m_home_object_message.m_home_object_id */
		m_home_object_message__m_home_object_id,
		
		/** m_home_object_message.body */
		m_home_object_message__body,
		
		/** m_home_object_message.sort_number */
		m_home_object_message__sort_number,
		
		/** m_home_object_message.chara_name */
		m_home_object_message__chara_name,
		
		/** m_home_object_message.lwf_file_name */
		m_home_object_message__lwf_file_name,
	}
}
