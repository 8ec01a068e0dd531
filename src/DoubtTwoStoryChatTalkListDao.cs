/*
 * Reads the chat talks from the SQLite table m_story_chat_talk whose del_flag is 0, ordered by
 * sort_number ascending, and turns each row into a DoubtTwoStoryChatTalkDto. The class supplies
 * the SQL text, an empty parameter list and the row conversion as overrides of
 * AbstractVFSqliteSelectDao, and the constructor's callback is typed to take the list that
 * GetResult builds. GetResult walks the rows in query order and hands each one to CreateDto, so
 * the list keeps the sort order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;
using LANNEZO.Sqlite;

public class DoubtTwoStoryChatTalkListDao : AbstractVFSqliteSelectDao<IList<DoubtTwoStoryChatTalkDto>> {
	/// <summary>
	/// Never filled, so the base class always gets an empty parameter list; the query has no
	/// placeholders to bind.
	/// </summary>
	private List<object> _ParamList = new List<object>();


	/**
	 * コンストラクタ
	 * @param   dbFile              DBファイル
	 * @param   callback            コールバック定義
	 * @return  なし
	 */
	public DoubtTwoStoryChatTalkListDao( IVFResource dbFile, Action<IList<DoubtTwoStoryChatTalkDto>> callback ) : base( dbFile, callback, null ) {
	}

	/**
	 * 発行するクエリー
	 */
	protected override string Query {
		get {
			StringBuilder queryBuilder = new StringBuilder();

			// Each column is aliased as table__column so the names match the members of the
			// private Key enum that CreateDto reads with. del_flag = 0 drops rows flagged deleted,
			// and ORDER BY uses the alias rather than the raw column.
			queryBuilder.Append( @"
SELECT
    `m_story_chat_talk`.`m_story_chat_talk_id`           AS `m_story_chat_talk__m_story_chat_talk_id`,
    `m_story_chat_talk`.`name`                           AS `m_story_chat_talk__name`,
    `m_story_chat_talk`.`icon_file_name`                 AS `m_story_chat_talk__icon_file_name`,
    `m_story_chat_talk`.`headline`                       AS `m_story_chat_talk__headline`,
	`m_story_chat_talk`.`action_flag`                    AS `m_story_chat_talk__action_flag`,
    `m_story_chat_talk`.`unread_badge_number`            AS `m_story_chat_talk__unread_badge_number`,
    `m_story_chat_talk`.`sort_number`                    AS `m_story_chat_talk__sort_number`
FROM
    `m_story_chat_talk`
WHERE
    `m_story_chat_talk`.`del_flag` = 0
ORDER BY
    `m_story_chat_talk__sort_number` ASC
			" );
			return queryBuilder.ToString();
		}
	}

	/**
	 * プレースホルダーにアサインする値のリストを受け継がせる
	 */
	protected override IList<object> ParamList {
		get { return this._ParamList; }
	}

	/**
	 * クエリー結果→DTOへ変換
	 * @param   result              クエリー結果
	 * @return  クエリー結果によってはnullを返すので、利用側でnullチェックすること
	 */
	protected override IList<DoubtTwoStoryChatTalkDto> GetResult(IList<VFJsonDictionary> result) {
		// A null result and an empty result both give null, never an empty list, so a caller must
		// null-check before looping.
		if( result == null || result.Count == 0 ) {
			return null;
		}

		List<DoubtTwoStoryChatTalkDto> retsult = new List<DoubtTwoStoryChatTalkDto>();
		foreach( VFJsonDictionary record in result ) {
			// One DTO per row, appended in the order the query returned, which keeps ascending
			// sort_number.
			retsult.Add( this.CreateDto( record ) );
		}

		return retsult;
	}

	/**
	 * クエリー結果→DTOへ変換
	 * @param   record  クエリー結果
	 * @return  DTO
	 */
	private DoubtTwoStoryChatTalkDto CreateDto( VFJsonDictionary record ) {
		// Each field falls back to 0, an empty string or false when the row has no value. An empty
		// icon file name still produces a DlTexture, built from the empty string.
		DoubtTwoStoryChatTalkDto resultDto = new DoubtTwoStoryChatTalkDto();

		// 会話ID
		resultDto.TalkId = record.GetInt( Key.m_story_chat_talk__m_story_chat_talk_id, 0 );

		// 名前
		resultDto.FriendName = record.GetString( Key.m_story_chat_talk__name, string.Empty );

		// 未読数
		resultDto.UnReadNumber = record.GetInt( Key.m_story_chat_talk__unread_badge_number, 0 );

		// ATTENTION MARK 表示フラグ
		resultDto.HasUnreadPost = record.GetBool( Key.m_story_chat_talk__action_flag, false );

		// 友達のアイコン
		resultDto.FriendIcon = new DlTexture( record.GetString( Key.m_story_chat_talk__icon_file_name, string.Empty ) );

		return resultDto;
	}


	/**
	 * クエリー結果キー定義
	 */
	private enum Key {

		/** m_story_chat_talk.m_story_chat_talk_id */
		m_story_chat_talk__m_story_chat_talk_id,

		/** m_story_chat_talk.name */
		m_story_chat_talk__name,

		/** m_story_chat_talk.icon_file_name */
		m_story_chat_talk__icon_file_name,

		/** m_story_chat_talk.action_flag */
		m_story_chat_talk__action_flag,

		/** m_story_chat_talk.unread_badge_number */
		m_story_chat_talk__unread_badge_number,
	}
}
