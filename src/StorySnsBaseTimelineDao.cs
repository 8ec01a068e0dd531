/// <summary>
/// Supplies the base class with a fixed SQL query and an empty parameter list. Together they read
/// every non-deleted timeline marked as a base timeline, with its linked posts and each post's
/// comments. The timeline reaches posts through the r_story_sns_post link table and then reaches
/// comments, all with LEFT JOINs, so each result row is one timeline, post and comment combination.
/// Every column is aliased as table__column so a row's values can be told apart by their source
/// table.
/// </summary>
public class StorySnsBaseTimelineDao : AbstractStorySnsDao
{
    /// <summary>
    /// Stays empty because the query has no ? placeholders; adding a placeholder to the query would
    /// need a matching entry here.
    /// </summary>
    private System.Collections.Generic.List<object> _ParamList = new System.Collections.Generic.List<object>();

    public StorySnsBaseTimelineDao(LANNEZO.Core.IVFResource dbFile, System.Action<StorySnsBuildDto> callback)
        : base(dbFile, callback)
    {
    }

    protected override string Query
    {
        get
        {
            // Each read of the property builds a new string, but the single constant Append means
            // the text is the same on every call.
            var queryBuilder = new System.Text.StringBuilder();

            // The del_flag checks sit in the ON clauses rather than in WHERE so that a timeline
            // with no live posts still yields one row, with NULL post and comment columns. A post
            // with three live comments yields three rows that repeat the post columns. Rows are
            // ordered by post sort_number and then comment sort_number only, not by timeline, so
            // rows from several base timelines are interleaved by post sort_number.
            queryBuilder.Append(@"
			SELECT 
				`m_story_sns_timeline`	   .`m_story_sns_timeline_id`		 AS `m_story_sns_timeline__m_story_sns_timeline_id`, 
				`r_story_sns_post`		   .`r_story_sns_post_id`			 AS `r_story_sns_post__r_story_sns_post_id`, 
				`r_story_sns_post`		   .`m_story_sns_timeline_id`		 AS `r_story_sns_post__m_story_sns_timeline_id`, 
				`r_story_sns_post`		   .`m_story_sns_post_id`			 AS `r_story_sns_post__m_story_sns_post_id`, 
				`m_story_sns_post`		   .`m_story_sns_post_id`			 AS `m_story_sns_post__m_story_sns_post_id`, 
				`m_story_sns_post`		   .`title`							 AS `m_story_sns_post__title`, 
				`m_story_sns_post`		   .`icon_file_name`				 AS `m_story_sns_post__icon_file_name`, 
				`m_story_sns_post`		   .`location`						 AS `m_story_sns_post__location`, 
				`m_story_sns_post`		   .`post_date`						 AS `m_story_sns_post__post_date`, 
				`m_story_sns_post`		   .`body`							 AS `m_story_sns_post__body`, 
				`m_story_sns_post`		   .`post_image_file_name`			 AS `m_story_sns_post__post_image_file_name`, 
				`m_story_sns_post`		   .`post_image_thumbnail_file_name` AS `m_story_sns_post__post_image_thumbnail_file_name`, 
				`m_story_sns_post`		   .`comment_count`					 AS `m_story_sns_post__comment_count`, 
				`m_story_sns_post`		   .`link_m_story_sns_timeline_id`	 AS `m_story_sns_post__link_m_story_sns_timeline_id`,
 				`m_story_sns_post`		   .`m_effect_set_id`                AS `m_story_sns_post__m_effect_set_id`,
				`m_story_sns_post`		   .`trigger_type`					 AS `m_story_sns_post__trigger_type`,
				`m_story_sns_post`		   .`sort_number`					 AS `m_story_sns_post__sort_number`, 
				`m_story_sns_comment`	   .`m_story_sns_comment_id`		 AS `m_story_sns_comment__m_story_sns_comment_id`, 
				`m_story_sns_comment`	   .`m_story_sns_post_id`			 AS `m_story_sns_comment__m_story_sns_post_id`, 
				`m_story_sns_comment`	   .`name`							 AS `m_story_sns_comment__name`, 
				`m_story_sns_comment`	   .`icon_file_name`				 AS `m_story_sns_comment__icon_file_name`, 
				`m_story_sns_comment`	   .`body`							 AS `m_story_sns_comment__body`, 
				`m_story_sns_comment`	   .`comment_date`					 AS `m_story_sns_comment__comment_date`, 
				`m_story_sns_comment`	   .`link_m_story_sns_timeline_id`	 AS `m_story_sns_comment__link_m_story_sns_timeline_id`, 
				`m_story_sns_comment`	   .`m_effect_set_id`                AS `m_story_sns_comment__m_effect_set_id`,
				`m_story_sns_comment`	   .`sort_number`					 AS `m_story_sns_comment__sort_number` 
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
					`m_story_sns_timeline`.`base_timeline_flag` = 1 
				AND `m_story_sns_timeline`.`del_flag` = 0 
			ORDER BY 
				`m_story_sns_post`.`sort_number` ASC, 
				`m_story_sns_comment`.`sort_number` ASC 
			");

            return queryBuilder.ToString();
        }
    }

    protected override System.Collections.Generic.IList<object> ParamList
    {
        get
        {
            return _ParamList;
        }
    }
}
