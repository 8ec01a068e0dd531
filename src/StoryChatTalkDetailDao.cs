/*
 * Loads every live post of one chat talk, joined to its live talk row, and turns each post into a
 * StoryChatPostDto in sort order. The talk id passed to the constructor fills the single query
 * parameter, and GetResult maps the rows one to one through CreateDto. CreateDto turns empty
 * strings into null for the text fields and wraps image names in DlTexture objects only where a
 * name is present. It takes the friend icon from the talk row, so all posts of one talk carry the
 * same icon name.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// チャット履歴取得のUser情報のDatabase接続クラス
/// </summary>
public class StoryChatTalkDetailDao: AbstractVFSqliteSelectDao<IList<StoryChatPostDto>>
{
    /// <summary>
    /// チャット履歴取得情報のカラム名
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
		/// チャットルーム_相手の名前
		/// </summary>
		m_story_chat_talk__name,
		/// <summary>
		/// チャットルーム_相手のアイコン画像
		/// </summary>
		m_story_chat_talk__icon_file_name,
		/// <summary>
		/// チャットルーム_ヘッドライン
		/// </summary>
		m_story_chat_talk__headline,
		/// <summary>
		/// チャットルーム_未読件数
		/// </summary>
		m_story_chat_talk__unread_badge_number,
		/// <summary>
		/// チャットメッセージ_m_story_chat_post_id
		/// </summary>
		m_story_chat_post__m_story_chat_post_id,
		/// <summary>
		/// チャットメッセージ_m_story_chat_talk_id
		/// </summary>
		m_story_chat_post__m_story_chat_talk_id,
		/// <summary>
		/// チャットメッセージ_名前
		/// </summary>
		m_story_chat_post__name,
		/// <summary>
		/// チャットメッセージ_投稿日付
		/// </summary>
		m_story_chat_post__post_date,
		/// <summary>
		/// チャットメッセージ_投稿時間
		/// </summary>
		m_story_chat_post__post_time,
		/// <summary>
		/// チャットメッセージ_本文
		/// </summary>
		m_story_chat_post__body,
		/// <summary>
		/// チャットメッセージ_投稿画像
		/// </summary>
		m_story_chat_post__post_image_file_name,
		/// <summary>
		/// チャットメッセージ_投稿画像サムネイル
		/// </summary>
		m_story_chat_post__post_image_thumbnail_file_name,
		/// <summary>
		/// チャットメッセージ_m_effect_set_id
		/// </summary>
		m_story_chat_post__m_effect_set_id,
		/// <summary>
		/// チャットメッセージ_スタンプ画像
		/// </summary>
		m_story_chat_post__stamp_image_file_name,
		/// <summary>
		/// チャットメッセージ_投稿実待ち時間
		/// </summary>
		m_story_chat_post__send_wait_time,
		/// <summary>
		/// チャットメッセージ_既読待ち時間
		/// </summary>
		m_story_chat_post__read_wait_time,
		/// <summary>
		/// チャットメッセージ_既読フラグ
		/// </summary>
		m_story_chat_post__read_flag,
    }

	private List<object> _ParamList = new List<object>();

	public StoryChatTalkDetailDao(IVFResource dbFile, System.Action<IList<StoryChatPostDto>> callback,
		int talkId):base(dbFile, callback)
	{		
		// The only bound value, matched to the ? on m_story_chat_post.m_story_chat_talk_id.
		_ParamList.Add (talkId);
	}

    /// <summary>
	/// クエリー
	/// </summary>
	protected override string Query
    {
    	// A post is returned only when both it and its talk have del_flag 0, and posts come back
    	// ordered by the post's sort_number; the talk columns repeat on every row because of the
    	// join.
    	get{
			//Query文を返す  
			string query = @"
SELECT
    `m_story_chat_talk`.`m_story_chat_talk_id`           AS `m_story_chat_talk__m_story_chat_talk_id`,
    `m_story_chat_talk`.`name`                           AS `m_story_chat_talk__name`,
    `m_story_chat_talk`.`icon_file_name`                 AS `m_story_chat_talk__icon_file_name`,
    `m_story_chat_talk`.`headline`                       AS `m_story_chat_talk__headline`,
    `m_story_chat_talk`.`unread_badge_number`            AS `m_story_chat_talk__unread_badge_number`,
    `m_story_chat_post`.`m_story_chat_post_id`           AS `m_story_chat_post__m_story_chat_post_id`,
    `m_story_chat_post`.`m_story_chat_talk_id`           AS `m_story_chat_post__m_story_chat_talk_id`,
    `m_story_chat_post`.`name`                           AS `m_story_chat_post__name`,
    `m_story_chat_post`.`post_date`                      AS `m_story_chat_post__post_date`,
    `m_story_chat_post`.`post_time`                      AS `m_story_chat_post__post_time`,
    `m_story_chat_post`.`body`                           AS `m_story_chat_post__body`,
    `m_story_chat_post`.`stamp_image_file_name`          AS `m_story_chat_post__stamp_image_file_name`,
    `m_story_chat_post`.`post_image_file_name`           AS `m_story_chat_post__post_image_file_name`,
    `m_story_chat_post`.`post_image_thumbnail_file_name` AS `m_story_chat_post__post_image_thumbnail_file_name`,
    `m_story_chat_post`.`m_effect_set_id`      			 AS `m_story_chat_post__m_effect_set_id`,
    `m_story_chat_post`.`send_wait_time`                 AS `m_story_chat_post__send_wait_time`,
    `m_story_chat_post`.`read_wait_time`                 AS `m_story_chat_post__read_wait_time`,
    `m_story_chat_post`.`read_flag`                      AS `m_story_chat_post__read_flag`
FROM
    `m_story_chat_post`
INNER JOIN
    `m_story_chat_talk`
    ON (
        `m_story_chat_talk`.`m_story_chat_talk_id` = `m_story_chat_post`.`m_story_chat_talk_id`
    AND `m_story_chat_talk`.`del_flag` = 0
    )
  WHERE `m_story_chat_post`.`m_story_chat_talk_id` = ?
    AND `m_story_chat_post`.`del_flag` = 0
ORDER BY
    `m_story_chat_post`.`sort_number` ASC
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
	protected override IList<StoryChatPostDto> GetResult(IList<VFJsonDictionary> result)
	{
		// One DTO is made per row in query order; with no rows the list is empty.
		List<StoryChatPostDto> ins = new List<StoryChatPostDto>();
		foreach (VFJsonDictionary record in result) {
            ins.Add(this.CreateDto(record));
		}
		return ins;
	}
    
	/// <summary>
	/// DTO生成処理
	/// </summary> 
	/// <returns>StoryChatPostDto</returns>
	private StoryChatPostDto CreateDto(VFJsonDictionary record) 
	{
	    StoryChatPostDto dto = new StoryChatPostDto();
        
		// Name, body, post date and post time follow one rule: an empty or missing value is stored
		// as null rather than as an empty string, so callers can test for null.
		string name = record.GetString(Key.m_story_chat_post__name, string.Empty);
		dto.Friend = !string.IsNullOrEmpty(name) ? name : null;
		string body = record.GetString(Key.m_story_chat_post__body, string.Empty);
		// A non-empty body passes through StringUtil.ReplaceUserName before it is wrapped in a
		// VFMessage.
		dto.Text = !string.IsNullOrEmpty(body) ? new VFMessage(StringUtil.ReplaceUserName(body)) : null;
		string postDate = record.GetString(Key.m_story_chat_post__post_date, string.Empty);
		dto.PostDate = !string.IsNullOrEmpty(postDate) ? postDate : null;
		string postTime = record.GetString(Key.m_story_chat_post__post_time, string.Empty);
		dto.PostTime = !string.IsNullOrEmpty(postTime) ? postTime : null;
		// The icon is built unconditionally, so a talk with no icon name still gets a DlTexture
		// made from an empty string.
		dto.FriendIcon = new DlTexture(record.GetString(Key.m_story_chat_talk__icon_file_name, string.Empty));
		string stampImgName = record.GetString(Key.m_story_chat_post__stamp_image_file_name, string.Empty);
		if (!string.IsNullOrEmpty (stampImgName)) {
			// スタンプ画像は設定されている場合は設定。
			dto.Stamp = new DlTexture (stampImgName);
		}
		// The full post image is read only inside this branch, so a post with an image name but no
		// thumbnail name gets neither Thumbnail nor Image. Example: thumbnail a_s with image a
		// sets both fields, while an empty thumbnail with image a sets neither.
		string thumbnailImgName = record.GetString(Key.m_story_chat_post__post_image_thumbnail_file_name, string.Empty);
		if (!string.IsNullOrEmpty (thumbnailImgName)) {
			// サムネ画像は設定されている場合は設定。
			dto.Thumbnail = new DlTexture (thumbnailImgName);
			string postImgName = record.GetString(Key.m_story_chat_post__post_image_file_name, string.Empty);
			if (!string.IsNullOrEmpty (postImgName)) {
				// 本文画像は設定されている場合は設定。
				dto.Image = new DlTexture (postImgName);
			}
		}
		// Numeric fields fall back to 0 when absent, and the two wait times are read as floats.
		dto.EffectSetId = record.GetInt(Key.m_story_chat_post__m_effect_set_id, 0);
		dto.WaitTime = record.GetFloat(Key.m_story_chat_post__send_wait_time, 0f);
		dto.ReadTime = record.GetFloat(Key.m_story_chat_post__read_wait_time, 0f);
		// The read flag falls back to true, so a row without a value counts as already read.
		dto.IsRead = record.GetBool(Key.m_story_chat_post__read_flag, true);

		return dto;
	}
}
