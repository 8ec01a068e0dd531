/// <summary>
/// Supplies the base class with a query and a one-entry parameter list that read the live profile
/// entries of a single timeline, each carrying that timeline's columns. The timeline id given to
/// the constructor fills the query's single ? placeholder.
/// </summary>
public class StorySnsProfileDao : AbstractStorySnsDao
{
    private System.Collections.Generic.List<object> _ParamList = new System.Collections.Generic.List<object>();

    public StorySnsProfileDao(LANNEZO.Core.IVFResource dbFile, System.Action<StorySnsBuildDto> callback, int timelineId)
        : base(dbFile, callback)
    {
        // The only parameter, bound to the ? that filters m_story_sns_profile by timeline id.
        _ParamList.Add(timelineId);
    }

    protected override string Query
    {
        get
        {
            var queryBuilder = new System.Text.StringBuilder();

            // Profile rows drive the query, so a timeline with no live profile rows returns
            // nothing. The LEFT JOIN keeps profile rows whose timeline is deleted, returning NULL
            // timeline columns for them. There is no ORDER BY, so row order is left to the
            // database.
            queryBuilder.Append(@"
			SELECT 
				`m_story_sns_timeline`.`m_story_sns_timeline_id`	 AS `m_story_sns_timeline__m_story_sns_timeline_id`, 
				`m_story_sns_timeline`.`name`						 AS `m_story_sns_timeline__name`, 
				`m_story_sns_timeline`.`birthday`					 AS `m_story_sns_timeline__birthday`, 
				`m_story_sns_timeline`.`location`					 AS `m_story_sns_timeline__location`, 
				`m_story_sns_timeline`.`profile_file_name`			 AS `m_story_sns_timeline__profile_file_name`, 
				`m_story_sns_timeline`.`profile_thumbnail_file_name` AS `m_story_sns_timeline__profile_thumbnail_file_name`, 
				`m_story_sns_timeline`.`profile_link_icon_file_name` AS `m_story_sns_timeline__profile_link_icon_file_name`, 
				`m_story_sns_timeline`.`friend_link_icon_file_name`	 AS `m_story_sns_timeline__friend_link_icon_file_name`, 
				`m_story_sns_timeline`.`base_timeline_flag`			 AS `m_story_sns_timeline__base_timeline_flag`, 
				`m_story_sns_profile` .`m_story_sns_profile_id`		 AS `m_story_sns_profile__m_story_sns_profile_id`, 
				`m_story_sns_profile` .`m_story_sns_timeline_id`	 AS `m_story_sns_profile__m_story_sns_timeline_id`, 
				`m_story_sns_profile` .`m_effect_set_id`	 		 AS `m_story_sns_profile__m_effect_set_id`, 
				`m_story_sns_profile` .`profile_category_name`		 AS `m_story_sns_profile__profile_category_name`, 
				`m_story_sns_profile` .`icon_file_name`				 AS `m_story_sns_profile__icon_file_name`, 
				`m_story_sns_profile` .`body`						 AS `m_story_sns_profile__body` 
			FROM 
				`m_story_sns_profile` 
			LEFT JOIN 
				`m_story_sns_timeline` 
				ON ( 
					`m_story_sns_timeline`.`m_story_sns_timeline_id` = `m_story_sns_profile`.`m_story_sns_timeline_id` 
				AND `m_story_sns_timeline`.`del_flag` = 0 
				) 
			WHERE 
					`m_story_sns_profile`.`m_story_sns_timeline_id` = ? 
				AND `m_story_sns_profile`.`del_flag` = 0 
			");

            return queryBuilder.ToString();
        }
    }

    protected override System.Collections.Generic.IList<object> ParamList
    {
        get
        {
            // Returns the same list instance each time, so the one id added in the constructor is
            // the whole parameter set.
            return _ParamList;
        }
    }
}
