/*
 * Fetches one story SNS timeline together with its posts and their comments as a single flattened
 * result set. The constructor stores the timeline ID as the only query parameter, Query supplies
 * the SQL text, and ParamList hands that parameter to the AbstractStorySnsDao base, which received
 * the DB file and callback. Each row repeats the timeline columns, so a consumer has to group rows
 * by post ID and then by comment ID to rebuild the hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;


/// <summary>
/// タイムラインデータ取得DAO（ストーリーSNS）
/// </summary>
public class StorySnsTimelineDao : AbstractStorySnsDao
{
	// -------------------------------------------------------------------------
	// フィールド
	// -------------------------------------------------------------------------
	/// <summary>
	/// 検索条件値格納リスト
	/// </summary>
	private List<object> _ParamList = new List<object>();

	// -------------------------------------------------------------------------
	// パブリックメソッド
	// -------------------------------------------------------------------------
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="dbFile">マスタDBファイル</param>
	/// <param name="callback">コールバック</param>
	/// <param name="timelineId">タイムラインID</param>
	public StorySnsTimelineDao(IVFResource dbFile, Action<StorySnsBuildDto> callback, int timelineId)
	 : base(dbFile, callback)
	{
		// The ID is added once and binds to the single ? in the WHERE clause. Any int is accepted,
		// and an unknown or soft-deleted timeline simply yields zero rows.
		this._ParamList.Add(timelineId);
	}

	// -------------------------------------------------------------------------
	// オーバーライドメソッド
	// -------------------------------------------------------------------------
	/// <summary>
	/// 発効SQL取得
	/// </summary>
	/// <returns>SQL文</returns>
	protected override string Query
	{
		// Every column is aliased as table__column because the timeline, post and comment tables
		// share column names such as name, location, body and icon_file_name, which would
		// otherwise collide in the result.
		get
		{
			var builder = new StringBuilder();
			// The LEFT JOINs keep the timeline row even when nothing hangs beneath it. The
			// del_flag filters sit in the ON clauses rather than in WHERE, so deleted posts or
			// comments drop out without removing the timeline. For example, two live posts, the
			// first with three comments and the second with none, give four rows: three for the
			// first post, and one for the second with null comment columns. If a link row survives
			// but its post is deleted, that row keeps the link columns, with null post and comment
			// columns.
			builder.Append(
			@"
			SELECT 
				`m_story_sns_timeline`.`m_story_sns_timeline_id`		AS `m_story_sns_timeline__m_story_sns_timeline_id`, 
				`m_story_sns_timeline`.`name`							AS `m_story_sns_timeline__name`, 
				`m_story_sns_timeline`.`birthday`						AS `m_story_sns_timeline__birthday`, 
				`m_story_sns_timeline`.`location`						AS `m_story_sns_timeline__location`, 
				`m_story_sns_timeline`.`profile_file_name`				AS `m_story_sns_timeline__profile_file_name`, 
				`m_story_sns_timeline`.`profile_thumbnail_file_name`	AS `m_story_sns_timeline__profile_thumbnail_file_name`, 
				`m_story_sns_timeline`.`profile_link_icon_file_name`	AS `m_story_sns_timeline__profile_link_icon_file_name`, 
				`m_story_sns_timeline`.`friend_link_icon_file_name`		AS `m_story_sns_timeline__friend_link_icon_file_name`, 
				`m_story_sns_timeline`.`base_timeline_flag`				AS `m_story_sns_timeline__base_timeline_flag`, 
				`r_story_sns_post`	  .`r_story_sns_post_id`			AS `r_story_sns_post__r_story_sns_post_id`, 
				`r_story_sns_post`	  .`m_story_sns_timeline_id`		AS `r_story_sns_post__m_story_sns_timeline_id`, 
				`m_story_sns_post`	  .`m_story_sns_post_id`			AS `m_story_sns_post__m_story_sns_post_id`, 
				`m_story_sns_post`	  .`title`							AS `m_story_sns_post__title`, 
				`m_story_sns_post`	  .`icon_file_name`					AS `m_story_sns_post__icon_file_name`, 
				`m_story_sns_post`	  .`location`						AS `m_story_sns_post__location`, 
				`m_story_sns_post`	  .`post_date`						AS `m_story_sns_post__post_date`, 
				`m_story_sns_post`	  .`body`							AS `m_story_sns_post__body`, 
				`m_story_sns_post`	  .`post_image_file_name`			AS `m_story_sns_post__post_image_file_name`, 
				`m_story_sns_post`	  .`post_image_thumbnail_file_name` AS `m_story_sns_post__post_image_thumbnail_file_name`, 
				`m_story_sns_post`	  .`comment_count`					AS `m_story_sns_post__comment_count`, 
				`m_story_sns_post`	  .`link_m_story_sns_timeline_id`	AS `m_story_sns_post__link_m_story_sns_timeline_id`,
				`m_story_sns_post`	  .`m_effect_set_id`			    AS `m_story_sns_post__m_effect_set_id`,
				`m_story_sns_post`	  .`trigger_type`					AS `m_story_sns_post__trigger_type`, 
				`m_story_sns_post`	  .`sort_number`					AS `m_story_sns_post__sort_number`, 
				`m_story_sns_comment` .`m_story_sns_comment_id`			AS `m_story_sns_comment__m_story_sns_comment_id`, 
				`m_story_sns_comment` .`m_story_sns_post_id`			AS `m_story_sns_comment__m_story_sns_post_id`, 
				`m_story_sns_comment` .`name`							AS `m_story_sns_comment__name`, 
				`m_story_sns_comment` .`icon_file_name`					AS `m_story_sns_comment__icon_file_name`, 
				`m_story_sns_comment` .`body`							AS `m_story_sns_comment__body`, 
				`m_story_sns_comment` .`comment_date`					AS `m_story_sns_comment__comment_date`, 
				`m_story_sns_comment` .`link_m_story_sns_timeline_id`	AS `m_story_sns_comment__link_m_story_sns_timeline_id`, 
				`m_story_sns_comment` .`m_effect_set_id`				AS `m_story_sns_comment__m_effect_set_id`, 
				`m_story_sns_comment` .`sort_number`					AS `m_story_sns_comment__sort_number` 
			FROM 
				`m_story_sns_timeline` 
			LEFT JOIN 
				`r_story_sns_post` 
				ON ( 
					`r_story_sns_post`.`m_story_sns_timeline_id` = `m_story_sns_timeline`.`m_story_sns_timeline_id` 
				AND `r_story_sns_post`.`del_flag` = 0 
				) 
			LEFT JOIN 
				`m_story_sns_post` 
				ON ( 
					`m_story_sns_post`.`m_story_sns_post_id` = `r_story_sns_post`.`m_story_sns_post_id` 
				AND `m_story_sns_post`.`del_flag` = 0 
				) 
			LEFT JOIN 
				`m_story_sns_comment` 
				ON ( 
					`m_story_sns_comment`.`m_story_sns_post_id` = `m_story_sns_post`.`m_story_sns_post_id` 
				AND `m_story_sns_comment`.`del_flag` = 0 
				) 
			WHERE 
					`m_story_sns_timeline`.`m_story_sns_timeline_id` = ? 
				AND `m_story_sns_timeline`.`del_flag` = 0 
			ORDER BY 
				`m_story_sns_post`.`sort_number` ASC, 
				`m_story_sns_comment`.`sort_number` ASC 
			");

			// Rows are ordered by post sort_number and then by comment sort_number. Posts that
			// share a sort_number can interleave their comment rows, so group by post ID rather
			// than by row adjacency.
			return builder.ToString();
		}
	}

	/// <summary>
	/// 検索条件値格納リスト取得
	/// </summary>
	protected override IList<object> ParamList
	{
		get
		{
			// Returns the field itself, not a copy, so any change made to the returned list alters
			// the parameters of later executions.
			return this._ParamList;
		}
	}
}
