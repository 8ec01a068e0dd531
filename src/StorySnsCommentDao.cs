/// <summary>
/// Supplies the base class with a parameterised query that reads the live comments of one post,
/// each joined with its parent post's columns, and a parameter list holding that post's id. The
/// constructor stores the id, and the query's single ? placeholder takes it. One row comes back per
/// comment, ordered by comment sort_number.
/// </summary>
public class StorySnsCommentDao : AbstractStorySnsDao
{
    /// <summary>
    /// Holds exactly one value, the post id added in the constructor; its order must match the
    /// placeholders in Query.
    /// </summary>
    private System.Collections.Generic.List<object> _ParamList = new System.Collections.Generic.List<object>();

    public StorySnsCommentDao(LANNEZO.Core.IVFResource dbFile, System.Action<StorySnsBuildDto> callback, int postId)
        : base(dbFile, callback)
    {
        // Bound to the ? in the WHERE clause, so for a postId of 5 the query returns only comments
        // whose m_story_sns_post_id is 5.
        _ParamList.Add(postId);
    }


    protected override string Query
    {
        get
        {
            var queryBuilder = new System.Text.StringBuilder();

            // The query starts from comments, and the INNER JOIN drops any comment whose post is
            // deleted or missing. A deleted post therefore yields no rows even if its comments are
            // live. A live post with no live comments also yields no rows. The post columns repeat
            // on every returned row.
            queryBuilder.Append(@"
			SELECT 
				`m_story_sns_post`	.`m_story_sns_post_id`				AS `m_story_sns_post__m_story_sns_post_id`, 
				`m_story_sns_post`	.`title`							AS `m_story_sns_post__title`, 
				`m_story_sns_post`	.`icon_file_name`					AS `m_story_sns_post__icon_file_name`, 
				`m_story_sns_post`	.`location`							AS `m_story_sns_post__location`, 
				`m_story_sns_post`	.`post_date`						AS `m_story_sns_post__post_date`, 
				`m_story_sns_post`	.`body`								AS `m_story_sns_post__body`, 
				`m_story_sns_post`	.`post_image_file_name`				AS `m_story_sns_post__post_image_file_name`, 
				`m_story_sns_post`	.`post_image_thumbnail_file_name`	AS `m_story_sns_post__post_image_thumbnail_file_name`, 
				`m_story_sns_post`	.`comment_count`					AS `m_story_sns_post__comment_count`, 
				`m_story_sns_post`	.`link_m_story_sns_timeline_id`		AS `m_story_sns_post__link_m_story_sns_timeline_id`, 
				`m_story_sns_post`	.`m_effect_set_id`					AS `m_story_sns_post__m_effect_set_id`,
				`m_story_sns_post`	.`trigger_type`						AS `m_story_sns_post__trigger_type`, 
				`m_story_sns_post`	.`sort_number`						AS `m_story_sns_post__sort_number`, 
				`m_story_sns_comment`.`m_story_sns_comment_id`		 	AS `m_story_sns_comment__m_story_sns_comment_id`, 
				`m_story_sns_comment`.`m_story_sns_post_id`				AS `m_story_sns_comment__m_story_sns_post_id`, 
				`m_story_sns_comment`.`name`							AS `m_story_sns_comment__name`, 
				`m_story_sns_comment`.`icon_file_name`					AS `m_story_sns_comment__icon_file_name`, 
				`m_story_sns_comment`.`body`							AS `m_story_sns_comment__body`, 
				`m_story_sns_comment`.`comment_date`					AS `m_story_sns_comment__comment_date`, 
				`m_story_sns_comment`.`link_m_story_sns_timeline_id`	AS `m_story_sns_comment__link_m_story_sns_timeline_id`, 
				`m_story_sns_comment`.`m_effect_set_id`					AS `m_story_sns_comment__m_effect_set_id`, 
				`m_story_sns_comment`.`sort_number`						AS `m_story_sns_comment__sort_number` 
			FROM 
				`m_story_sns_comment` 
			INNER JOIN 
				`m_story_sns_post` 
				ON ( 
						`m_story_sns_post`.`m_story_sns_post_id` = `m_story_sns_comment`.`m_story_sns_post_id` 
					AND `m_story_sns_post`.`del_flag` = 0 
				) 
			WHERE 
				`m_story_sns_comment`.`m_story_sns_post_id` = ?
			AND `m_story_sns_comment`.`del_flag` = 0
			ORDER BY 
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
