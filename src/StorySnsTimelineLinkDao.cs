/*
 * Fetches the link entries of one story SNS timeline, one row per non-deleted link, ordered by
 * sort_number. The constructor stores the timeline ID as the single parameter, Query returns the
 * SQL, and ParamList returns that parameter list to the AbstractStorySnsDao base.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;


/// <summary>
/// タイムラインリンクデータ取得DAO（ストーリーSNS）
/// </summary>
public class StorySnsTimelineLinkDao : AbstractStorySnsDao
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
	public StorySnsTimelineLinkDao(IVFResource dbFile, Action<StorySnsBuildDto> callback, int timelineId)
	 : base(dbFile, callback)
	{
		// Binds to the lone ? placeholder, which is compared with the owning
		// m_story_sns_timeline_id, not with link_m_story_sns_timeline_id. An ID with no live links
		// yields zero rows.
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
		get
		{
			StringBuilder builder = new StringBuilder();
			// The join to m_story_sns_timeline is a LEFT JOIN with its del_flag check inside ON,
			// so a link whose target timeline is missing or deleted is still returned.
			builder.Append(
			@"
			SELECT 
			    `m_story_sns_timeline_link`.`m_story_sns_timeline_link_id` AS `m_story_sns_timeline_link__m_story_sns_timeline_link_id`, 
			    `m_story_sns_timeline_link`.`m_story_sns_timeline_id`      AS `m_story_sns_timeline_link__m_story_sns_timeline_id`, 
			    `m_story_sns_timeline_link`.`link_m_story_sns_timeline_id` AS `m_story_sns_timeline_link__link_m_story_sns_timeline_id`, 
			    `m_story_sns_timeline_link`.`name`                         AS `m_story_sns_timeline_link__name`, 
			    `m_story_sns_timeline_link`.`icon_file_name`               AS `m_story_sns_timeline_link__icon_file_name`, 
			    `m_story_sns_timeline_link`.`mutual_friend_count`          AS `m_story_sns_timeline_link__mutual_friend_count`, 
			    `m_story_sns_timeline_link`.`sort_number`                  AS `m_story_sns_timeline_link__sort_number` 
			FROM 
			    `m_story_sns_timeline_link` 
			LEFT JOIN 
			    `m_story_sns_timeline` 
			    ON ( 
			    	`m_story_sns_timeline`.`m_story_sns_timeline_id` = `m_story_sns_timeline_link`.`link_m_story_sns_timeline_id` 
			    AND `m_story_sns_timeline`.`del_flag` = 0 
			    ) 
			WHERE 
					`m_story_sns_timeline_link`.`m_story_sns_timeline_id` = ? 
			    AND `m_story_sns_timeline_link`.`del_flag` = 0 
			ORDER BY 
			    `m_story_sns_timeline_link`.`sort_number` ASC 
			");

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
			// Returns the same list instance on every call, holding only the timeline ID.
			return this._ParamList;
		}
	}
}
