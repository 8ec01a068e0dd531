/*
 * Lists every live chat talk as a StoryChatTalkDto, ordered by sort number, for a talk list. The
 * query takes no parameters, so the parameter list stays empty, and GetResult maps each row
 * through CreateDto.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// チャット一覧取得のDatabase接続クラス
/// </summary>
public class StoryChatTalkListDao: AbstractVFSqliteSelectDao<IList<StoryChatTalkDto>>
{
    /// <summary>
    /// チャット一覧取得情報のカラム名
	/// レイアウト名 + '__' + カラム名
	/// 英数字(アンダースコア含む)のみで入力すること
    /// </summary>
    private enum Key
    {
		/// <summary>
		/// チャットルーム_m_story_chat_talk_id
		/// </summary>
		m_story_chat_talk__m_story_chat_talk_id,
		/// <summary>
		/// チャットルーム_名前
		/// </summary>
		m_story_chat_talk__name,
		/// <summary>
		/// チャットルーム_アイコン
		/// </summary>
		m_story_chat_talk__icon_file_name,
		/// <summary>
		/// チャットルーム_アクションフラグ
		/// </summary>
		m_story_chat_talk__action_flag,
		/// <summary>
		/// チャットルーム_未読件数
		/// </summary>
		m_story_chat_talk__unread_badge_number,
    }

	/// <summary>
	/// Nothing is ever added, so ParamList hands back an empty list, which matches a Query with no
	/// ? placeholders.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	public StoryChatTalkListDao(IVFResource dbFile, System.Action<IList<StoryChatTalkDto>> callback)
        :base(dbFile, callback)
	{		
	}
	
	/// <summary>
	/// クエリー
	/// </summary>
	protected override string Query
    {
    	// The ORDER BY names the sort_number alias, which SQLite accepts, and only rows with
    	// del_flag 0 are returned.
    	get{
			//Query文を返す  
			string query = @"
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
			";
			return query;
		}
    } 
    
	/// <summary>
	/// パラメーターリスト
	/// </summary>
    protected override IList<object> ParamList{
		get{
			//引数がある場合、ここにListで渡す
			return _ParamList;
		}
	}
    
	/// <summary>
	/// 実行
	/// </summary>
	protected override IList<StoryChatTalkDto> GetResult(IList<VFJsonDictionary> result)
	{
		// With no rows this returns an empty list.
		if (result == null || result.Count == 0) {
			return new List<StoryChatTalkDto>();
		}

		// Rows map one to one, so the list keeps the sort_number order of the query.
		List<StoryChatTalkDto> ins = new List<StoryChatTalkDto>();
		foreach (VFJsonDictionary record in result) {
            ins.Add(this.CreateDto(record));
		}
		return ins;
	}
    
	/// <summary>
	/// DTO生成処理
	/// </summary> 
	private StoryChatTalkDto CreateDto(VFJsonDictionary record) 
	{
		StoryChatTalkDto dto = new StoryChatTalkDto();
		// A missing id or badge count becomes 0 and a missing name becomes an empty string; unlike
		// the post DTOs, nothing here is turned into null.
		dto.TalkId = record.GetInt(Key.m_story_chat_talk__m_story_chat_talk_id, 0);
		dto.FriendName = record.GetString(Key.m_story_chat_talk__name, string.Empty);
		dto.UnReadNumber = record.GetInt(Key.m_story_chat_talk__unread_badge_number, 0);
		// HasUnreadPost comes from action_flag rather than from unread_badge_number, and it falls
		// back to false.
		dto.HasUnreadPost = record.GetBool(Key.m_story_chat_talk__action_flag, false);
		// The icon texture is created even when the file name is empty.
		dto.FriendIcon = new DlTexture(record.GetString(Key.m_story_chat_talk__icon_file_name, string.Empty));

		return dto;
	}
}
