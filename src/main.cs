/*
 * Drives NGUI sprite animations in which each frame can last its own number of ticks, and turns
 * SQLite query rows into display objects for story SNS and chat screens. UISpriteAnimationEx
 * collects atlas sprite names by prefix and sorts them. Its Update then steps through them,
 * holding each one for _frames[index] divided by the FPS. AbstractStorySnsDao receives selected
 * rows in GetResult and reads the current scene from SessionManager.StorySns to build a timeline,
 * posts, comments, timeline links or profiles; its timeline builder can also write back into that
 * scene state. DoubtTwoStoryChatTalkDetailDao supplies a parameterized query for one talk's posts
 * and maps every returned row to a chat post object in sort order.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// Plays a sprite animation on the sibling UISprite, where each frame can stay on screen for a
/// different length of time. Because of ExecuteInEditMode, Update also runs in the editor, but
/// frames only advance while the application is playing.
/// </summary>
[RequireComponent(typeof(UISprite)), ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Sprite Animation Ex")]
public class UISpriteAnimationEx : MonoBehaviour
{
    /// <summary>
    /// Found with GetComponent on the first RebuildSpriteList call and kept after that.
    /// </summary>
    UISprite mSprite;

    /// <summary>
    /// Seconds counted toward the current frame's display time. After a frame change the leftover
    /// is carried into the next frame rather than dropped.
    /// </summary>
    float mDelta = 0f;
    /// <summary>
    /// Used as the position in both mSpriteNames and _frames, so _frames needs at least as many
    /// entries as there are matched sprite names.
    /// </summary>
    int mIndex = 0;
    /// <summary>
    /// Tick counts per frame, in the same order as the sorted sprite names; frame i lasts
    /// _frames[i] / FPS seconds.
    /// </summary>
    public int[] _frames;
    /// <summary>
    /// Total seconds since the component began updating. It keeps counting while the animation is
    /// paused or finished, and in the editor.
    /// </summary>
    public float timer = 0;
    /// <summary>
    /// Ticks per second; zero or less stops Update from advancing frames.
    /// </summary>
    [HideInInspector][SerializeField]
    int mFPS = 30;
    [HideInInspector][SerializeField]
    string mPrefix = "";
    [HideInInspector][SerializeField]
    bool mLoop = true;
    /// <summary>
    /// Cleared by Pause or by reaching the end of a non-looping run; Play and Reset set it again.
    /// </summary>
    bool mActive = true;
    /// <summary>
    /// Sorted atlas sprite names that match mPrefix, or every sprite name when the prefix is empty.
    /// </summary>
    List<string> mSpriteNames = new List<string>();

    /// <summary>
    /// Counts matched sprite names, not entries of _frames.
    /// </summary>
    public int frames { get { return mSpriteNames.Count; } }

    public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }

    public string namePrefix
    {
        get { return mPrefix; }
        set
        {
            // Rebuilds only when the prefix actually changes, so assigning the same value again
            // keeps the current list.
            if (mPrefix != value)
            {
                mPrefix = value;
                RebuildSpriteList();
            }
        }
    }

    public bool loop { get { return mLoop; } set { mLoop = value; } }

    public bool isPlaying { get { return mActive; } }

    /// <summary>
    /// Sprite names are first gathered here; until then the list is empty and Update does nothing.
    /// </summary>
    void Start() { RebuildSpriteList(); }

    /// <summary>
    /// Advances at most one frame per call. At 30 FPS with _frames[mIndex] = 3, the frame is due
    /// after 0.1 s; once mDelta reaches 0.12 s, the index advances and 0.02 s carries over. With
    /// fewer than two sprite names there is nothing to animate.
    /// </summary>
    void Update()
    {
        timer += Time.deltaTime;

        if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0f)
        {
            mDelta += Time.deltaTime;
            // 1コマの表示時間 = (1 / FPS) * そのコマのフレーム数
            float rate = 1f / mFPS * _frames[mIndex];

            // Strict comparison, so a frame is held for its full duration before it changes.
            if (rate < mDelta)
            {
                // A zero tick count gives a rate of 0. The frame is then passed as soon as any
                // time has gone by, and mDelta restarts from zero instead of keeping the surplus.
                mDelta = (rate > 0f) ? mDelta - rate : 0f;

                // After the last name the index wraps to 0. Without looping the animation stops,
                // and the last frame stays shown because the sprite is not updated below.
                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    mActive = loop;
                }

                if (mActive)
                {
                    mSprite.spriteName = mSpriteNames[mIndex];
                    // Called after each name change so the widget matches the sprite now shown.
                    mSprite.MakePixelPerfect();
                }
            }
        }
    }

    /// <summary>
    /// Looks up the UISprite lazily, then refills the name list from the atlas. An empty prefix
    /// matches all sprites; otherwise StartsWith filters them. With no sprite or no atlas, the list
    /// is left empty.
    /// </summary>
    void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();

        if (mSprite != null && mSprite.atlas != null)
        {
            List<UISpriteData> sprites = mSprite.atlas.spriteList;

            for (int i = 0, imax = sprites.Count; i < imax; ++i)
            {
                UISpriteData sprite = sprites[i];

                if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
                {
                    mSpriteNames.Add(sprite.name);
                }
            }
            // Sorted with the default string comparer, which compares digits one character at a
            // time: 'run10' comes before 'run2'. Frame names therefore need equal-width numbers to
            // play in order.
            mSpriteNames.Sort();
        }
    }

    /// <summary>
    /// Restarts from the first frame and shows it at once. Unlike Update, this works with a single
    /// sprite name and outside play mode. The accumulated mDelta is kept.
    /// </summary>
    public void Reset()
    {
        mActive = true;
        mIndex = 0;

        if (mSprite != null && mSpriteNames.Count > 0)
        {
            mSprite.spriteName = mSpriteNames[mIndex];
            mSprite.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Play and Pause only toggle the flag. The index and the accumulated time stay, so playing
    /// resumes from the same frame.
    /// </summary>
    public void Play() { mActive = true; }

    public void Pause() { mActive = false; }
}

/// <summary>
/// Base for DAOs that turn selected story SNS rows into a StorySnsBuildDto. Rows are read through
/// table__column keys that span the timeline, post, comment, timeline link and profile tables.
/// Which parts get filled depends on the current scene type.
/// </summary>
public abstract class AbstractStorySnsDao : AbstractVFSqliteSelectDao<StorySnsBuildDto>
{
    public AbstractStorySnsDao(IVFResource dbFile, Action<StorySnsBuildDto> callback) : base(dbFile, callback, null)
    {
    }

    /// <summary>
    /// A null or empty result yields a build object with nothing set. Otherwise the current scene's
    /// Type chooses the builders. A Timeline scene reads both the timeline and its posts from the
    /// same rows, and a Comment scene reads its post and that post's comments. Any other type
    /// returns the object unfilled.
    /// </summary>
    protected override StorySnsBuildDto GetResult(IList<VFJsonDictionary> result)
    {
        StorySnsBuildDto buildDto = new StorySnsBuildDto();
        if (result == null || result.Count == 0)
        {
            return buildDto;
        }

        switch (SessionManager.StorySns.CurrentSceneDto.Type)
        {
            case StorySnsType.Timeline:
                buildDto.Timeline = CreateTimelineDto(result);
                buildDto.PostList = CreatePostDtoList(result);
                break;
            case StorySnsType.Comment:
                buildDto.PostList = CreatePostDtoList(result);
                buildDto.CommentList = CreateCommentDtoList(result);
                break;
            case StorySnsType.TimelineLink:
                buildDto.TimelineLinkList = CreateTimelineLinkDtoList(result);
                break;
            case StorySnsType.Profile:
                buildDto.ProfileList = CreateProfileDtoList(result);
                break;
        }
        return buildDto;
    }

    /// <summary>
    /// Appends '.png' unless the name already contains it anywhere: 'icon' becomes 'icon.png', and
    /// 'icon.png' is unchanged.
    /// </summary>
    private static string ToPngName(string fileName)
    {
        return fileName.Contains(".png") ? fileName : fileName + ".png";
    }

    /// <summary>
    /// Uses only the first row that carries a timeline id. In a base scene, that id is written into
    /// the current scene and null is returned instead of a timeline. If no row has an id, the scene
    /// history is reset, the scroll offset goes back to 0, and null is returned.
    /// </summary>
    private StorySnsTimelineDto CreateTimelineDto(IList<VFJsonDictionary> dataTable)
    {
        foreach (VFJsonDictionary row in dataTable)
        {
            if (row == null)
            {
                continue;
            }

            string timelineIdText = row.GetString(Key.m_story_sns_timeline__m_story_sns_timeline_id, null);
            if (timelineIdText == null)
            {
                continue;
            }
            // int.Parse throws on a non-numeric id.
            int timelineId = int.Parse(timelineIdText);

            if (SessionManager.StorySns.CurrentSceneDto.BaseFlag)
            {
                SessionManager.StorySns.CurrentSceneDto.TimelineId = timelineId;
                return null;
            }

            StorySnsTimelineDto timeline = new StorySnsTimelineDto(timelineId);
            timeline.Name = row.GetString(Key.m_story_sns_timeline__name, string.Empty);
            timeline.Birthday = row.GetString(Key.m_story_sns_timeline__birthday, string.Empty);
            timeline.Location = row.GetString(Key.m_story_sns_timeline__location, string.Empty);

            // Profile images become downloadable textures with a '.png' name, while the two link
            // icons below are looked up in the atlas by their stored name as is.
            string profileFile = row.GetString(Key.m_story_sns_timeline__profile_file_name, string.Empty);
            if (!string.IsNullOrEmpty(profileFile))
            {
                timeline.Profile = new DlTexture(ToPngName(profileFile));
            }

            string thumbnailFile = row.GetString(Key.m_story_sns_timeline__profile_thumbnail_file_name, string.Empty);
            if (!string.IsNullOrEmpty(thumbnailFile))
            {
                timeline.ProfileThumbnail = new DlTexture(ToPngName(thumbnailFile));
            }

            string profileLinkIcon = row.GetString(Key.m_story_sns_timeline__profile_link_icon_file_name, string.Empty);
            if (!string.IsNullOrEmpty(profileLinkIcon))
            {
                timeline.ProfileLinkIcon = StorySnsAtlas.GetSprite(profileLinkIcon);
            }

            string friendLinkIcon = row.GetString(Key.m_story_sns_timeline__friend_link_icon_file_name, string.Empty);
            if (!string.IsNullOrEmpty(friendLinkIcon))
            {
                timeline.FriendLinkIcon = StorySnsAtlas.GetSprite(friendLinkIcon);
            }
            return timeline;
        }

        SessionManager.StorySns.InitSceneHistory();
        SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY = 0f;
        return null;
    }

    /// <summary>
    /// Builds posts in row order, one per run of consecutive rows with the same post id. A post id
    /// that comes back after other ids produces a second post. Returns null rather than an empty
    /// list when nothing is built.
    /// </summary>
    private IList<StorySnsPostDto> CreatePostDtoList(IList<VFJsonDictionary> dataTable)
    {
        int previousPostId = int.MinValue;
        int? linkTimelineId = null;
        IList<StorySnsPostDto> posts = new List<StorySnsPostDto>();

        foreach (VFJsonDictionary row in dataTable)
        {
            if (row == null)
            {
                continue;
            }

            string postIdText = row.GetString(Key.m_story_sns_post__m_story_sns_post_id, null);
            if (postIdText == null)
            {
                continue;
            }
            int postId = int.Parse(postIdText);

            // Cleared for every row, so one row's link never carries into the next.
            linkTimelineId = null;
            string linkText = row.GetString(Key.m_story_sns_post__link_m_story_sns_timeline_id, null);
            if (!string.IsNullOrEmpty(linkText))
            {
                linkTimelineId = int.Parse(linkText);
            }

            // 同じ投稿が連続する行は1件にまとめる
            if (posts.Count > 0 && postId == previousPostId)
            {
                continue;
            }

            StorySnsPostDto post = new StorySnsPostDto(linkTimelineId, postId);
            post.Title = row.GetString(Key.m_story_sns_post__title, string.Empty);
            post.PostType = row.GetInt(Key.m_story_sns_post__post_type, 0);

            string iconFile = row.GetString(Key.m_story_sns_post__icon_file_name, string.Empty);
            if (!string.IsNullOrEmpty(iconFile))
            {
                post.Icon = new DlTexture(ToPngName(iconFile));
            }

            string postDate = row.GetString(Key.m_story_sns_post__post_date, string.Empty);
            string location = row.GetString(Key.m_story_sns_post__location, string.Empty);
            // Postdate 'D' with location 'L' gives 'D・L'. With only a date, or with neither value,
            // the date is used, which is empty in the latter case; only a lone location reaches
            // the else branch.
            if (!string.IsNullOrEmpty(postDate) && !string.IsNullOrEmpty(location))
            {
                post.DateLocation = postDate + "・" + location;
            }
            else if (!string.IsNullOrEmpty(postDate) || string.IsNullOrEmpty(location))
            {
                post.DateLocation = postDate;
            }
            else
            {
                post.DateLocation = location;
            }

            post.Body = row.GetString(Key.m_story_sns_post__body, string.Empty);

            string thumbnailFile = row.GetString(Key.m_story_sns_post__post_image_thumbnail_file_name, string.Empty);
            if (!string.IsNullOrEmpty(thumbnailFile))
            {
                post.ImageThumbnail = new DlTexture(ToPngName(thumbnailFile));
            }

            post.CommentCount = row.GetInt(Key.m_story_sns_post__comment_count, 0);
            post.EffectSetId = row.GetInt(Key.m_story_sns_post__m_effect_set_id, 0);
            post.TriggerType = row.GetInt(Key.m_story_sns_post__trigger_type, 0);

            // ZoomImage stays null when there is no full image, even if a thumbnail exists.
            ZoomImageDto zoomImage = null;
            string imageFile = row.GetString(Key.m_story_sns_post__post_image_file_name, string.Empty);
            if (!string.IsNullOrEmpty(imageFile))
            {
                zoomImage = new ZoomImageDto();
                zoomImage.Image = new DlTexture(ToPngName(imageFile));
            }
            post.ZoomImage = zoomImage;

            // コメント画面では対象の投稿だけを返す
            if (SessionManager.StorySns.CurrentSceneDto.Type == StorySnsType.Comment
                && SessionManager.StorySns.CurrentSceneDto.PostId.Value == postId)
            {
                // On a match in a Comment scene, any posts collected earlier are dropped and only
                // this post is returned. PostId must have a value there because .Value is read;
                // the && short-circuit keeps it from being read in other scenes.
                posts.Clear();
                posts.Add(post);
                return posts;
            }

            posts.Add(post);
            // Updated only for posts actually added, so the duplicate check compares against the
            // last post kept.
            previousPostId = postId;
        }

        return posts.Count > 0 ? posts : null;
    }

    /// <summary>
    /// Keeps only comments on the post chosen in the current scene and skips rows that lack either
    /// a post id or a comment id. Unlike posts, comments are not merged, so each matching row gives
    /// one comment. Returns null when none match.
    /// </summary>
    private IList<StorySnsCommentDto> CreateCommentDtoList(IList<VFJsonDictionary> dataTable)
    {
        IList<StorySnsCommentDto> comments = new List<StorySnsCommentDto>();

        foreach (VFJsonDictionary row in dataTable)
        {
            if (row == null)
            {
                continue;
            }

            string postIdText = row.GetString(Key.m_story_sns_post__m_story_sns_post_id, null);
            string commentIdText = row.GetString(Key.m_story_sns_comment__m_story_sns_comment_id, null);
            if (postIdText == null || commentIdText == null)
            {
                continue;
            }

            int postId = int.Parse(postIdText);
            // PostId must have a value here; reading .Value on an empty one throws.
            if (postId != SessionManager.StorySns.CurrentSceneDto.PostId.Value)
            {
                continue;
            }

            // As in the post builder, the link is reset for every comment row.
            int? linkTimelineId = null;
            string linkText = row.GetString(Key.m_story_sns_comment__link_m_story_sns_timeline_id, null);
            if (!string.IsNullOrEmpty(linkText))
            {
                linkTimelineId = int.Parse(linkText);
            }

            StorySnsCommentDto comment = new StorySnsCommentDto(linkTimelineId);
            comment.Name = row.GetString(Key.m_story_sns_comment__name, string.Empty);

            string iconFile = row.GetString(Key.m_story_sns_comment__icon_file_name, string.Empty);
            if (!string.IsNullOrEmpty(iconFile))
            {
                comment.Icon = new DlTexture(ToPngName(iconFile));
            }

            comment.Body = row.GetString(Key.m_story_sns_comment__body, string.Empty);
            comment.Date = row.GetString(Key.m_story_sns_comment__comment_date, string.Empty);
            comment.EffectSetId = row.GetInt(Key.m_story_sns_comment__m_effect_set_id, 0);
            comments.Add(comment);
        }

        return comments.Count > 0 ? comments : null;
    }

    /// <summary>
    /// Builds one link object per row that has a link id. A missing or empty target timeline id
    /// leaves the link's target null. Returns null when no row qualifies.
    /// </summary>
    private IList<StorySnsTimelineLinkDto> CreateTimelineLinkDtoList(IList<VFJsonDictionary> dataTable)
    {
        int? linkTimelineId = null;
        IList<StorySnsTimelineLinkDto> links = new List<StorySnsTimelineLinkDto>();

        foreach (VFJsonDictionary row in dataTable)
        {
            if (row == null)
            {
                continue;
            }

            string linkIdText = row.GetString(Key.m_story_sns_timeline_link__m_story_sns_timeline_link_id, null);
            if (linkIdText == null)
            {
                continue;
            }

            linkTimelineId = null;
            string linkText = row.GetString(Key.m_story_sns_timeline_link__link_m_story_sns_timeline_id, null);
            if (!string.IsNullOrEmpty(linkText))
            {
                linkTimelineId = int.Parse(linkText);
            }

            StorySnsTimelineLinkDto link = new StorySnsTimelineLinkDto(linkTimelineId);
            link.Name = row.GetString(Key.m_story_sns_timeline_link__name, string.Empty);

            string iconFile = row.GetString(Key.m_story_sns_timeline_link__icon_file_name, string.Empty);
            if (!string.IsNullOrEmpty(iconFile))
            {
                link.Icon = new DlTexture(ToPngName(iconFile));
            }

            link.MutualFriendCount = row.GetInt(Key.m_story_sns_timeline_link__mutual_friend_count, 0);
            links.Add(link);
        }

        return links.Count > 0 ? links : null;
    }

    /// <summary>
    /// The profile id only decides whether a row counts and is not stored on the result. Returns
    /// null when no row has one.
    /// </summary>
    private IList<StorySnsProfileDto> CreateProfileDtoList(IList<VFJsonDictionary> dataTable)
    {
        IList<StorySnsProfileDto> profiles = new List<StorySnsProfileDto>();

        foreach (VFJsonDictionary row in dataTable)
        {
            if (row == null)
            {
                continue;
            }

            string profileIdText = row.GetString(Key.m_story_sns_profile__m_story_sns_profile_id, null);
            if (profileIdText == null)
            {
                continue;
            }

            StorySnsProfileDto profile = new StorySnsProfileDto();
            profile.CategoryName = row.GetString(Key.m_story_sns_profile__profile_category_name, string.Empty);

            string iconFile = row.GetString(Key.m_story_sns_profile__icon_file_name, string.Empty);
            if (!string.IsNullOrEmpty(iconFile))
            {
                profile.Icon = new DlTexture(ToPngName(iconFile));
            }

            profile.Body = row.GetString(Key.m_story_sns_profile__body, string.Empty);
            profile.EffectSetId = row.GetInt(Key.m_story_sns_profile__m_effect_set_id, 0);
            profiles.Add(profile);
        }

        return profiles.Count > 0 ? profiles : null;
    }

    /// <summary>
    /// Each read constructs a new VFAtlas rather than reusing one, so the two link icon lookups use
    /// separate atlas objects.
    /// </summary>
    private VFAtlas StorySnsAtlas
    {
        get { return new VFAtlas("StorySnsAtlas", ResourceDirectory.StorySnsAtlas, null); }
    }

    /// <summary>
    /// Each name joins a table and a column with a double underscore, the same table__column form
    /// used for selected column aliases.
    /// </summary>
    private enum Key
    {
        m_story_sns_timeline__m_story_sns_timeline_id = 0,
        m_story_sns_timeline__name = 1,
        m_story_sns_timeline__birthday = 2,
        m_story_sns_timeline__location = 3,
        m_story_sns_timeline__profile_file_name = 4,
        m_story_sns_timeline__profile_thumbnail_file_name = 5,
        m_story_sns_timeline__profile_link_icon_file_name = 6,
        m_story_sns_timeline__friend_link_icon_file_name = 7,
        m_story_sns_post__m_story_sns_post_id = 8,
        m_story_sns_post__link_m_story_sns_timeline_id = 9,
        m_story_sns_post__title = 10,
        m_story_sns_post__icon_file_name = 11,
        m_story_sns_post__post_type = 12,
        m_story_sns_post__location = 13,
        m_story_sns_post__post_date = 14,
        m_story_sns_post__body = 15,
        m_story_sns_post__post_image_file_name = 16,
        m_story_sns_post__post_image_thumbnail_file_name = 17,
        m_story_sns_post__comment_count = 18,
        m_story_sns_post__m_effect_set_id = 19,
        m_story_sns_post__trigger_type = 20,
        m_story_sns_comment__m_story_sns_comment_id = 21,
        m_story_sns_comment__name = 22,
        m_story_sns_comment__icon_file_name = 23,
        m_story_sns_comment__body = 24,
        m_story_sns_comment__comment_date = 25,
        m_story_sns_comment__link_m_story_sns_timeline_id = 26,
        m_story_sns_comment__m_effect_set_id = 27,
        m_story_sns_timeline_link__m_story_sns_timeline_link_id = 28,
        m_story_sns_timeline_link__link_m_story_sns_timeline_id = 29,
        m_story_sns_timeline_link__name = 30,
        m_story_sns_timeline_link__icon_file_name = 31,
        m_story_sns_timeline_link__mutual_friend_count = 32,
        m_story_sns_profile__m_story_sns_profile_id = 33,
        m_story_sns_profile__profile_category_name = 34,
        m_story_sns_profile__icon_file_name = 35,
        m_story_sns_profile__body = 36,
        m_story_sns_profile__m_effect_set_id = 37,
    }
}

/// <summary>
/// Loads every post of one chat talk for display. The query joins each post to its talk, leaves out
/// deleted talks and posts, and orders by sort_number. GetResult then maps each row to one post
/// object in that order.
/// </summary>
public class DoubtTwoStoryChatTalkDetailDao : AbstractVFSqliteSelectDao<IList<DoubtTwoStoryChatPostDto>>
{
    /// <summary>
    /// Holds the talk id as the only bound value, which matches the single ? placeholder in Query.
    /// </summary>
    private List<object> _ParamList = new List<object>();

    public DoubtTwoStoryChatTalkDetailDao(IVFResource dbFile, Action<IList<DoubtTwoStoryChatPostDto>> callback, int talkId) : base(dbFile, callback, null)
    {
        _ParamList.Add(talkId);
    }

    /// <summary>
    /// A new string is built on each read, but the SQL text never varies; the talk id reaches it
    /// only through ParamList.
    /// </summary>
    protected override string Query
    {
        get
        {
            StringBuilder query = new StringBuilder();
            query.Append(
                "\n" +
                "SELECT\n" +
                "    `m_story_chat_talk`.`m_story_chat_talk_id`           AS `m_story_chat_talk__m_story_chat_talk_id`,\n" +
                "    `m_story_chat_talk`.`name`                           AS `m_story_chat_talk__name`,\n" +
                "    `m_story_chat_talk`.`unread_badge_number`            AS `m_story_chat_talk__unread_badge_number`,\n" +
                "    `m_story_chat_post`.`m_story_chat_post_id`           AS `m_story_chat_post__m_story_chat_post_id`,\n" +
                "    `m_story_chat_post`.`m_story_chat_talk_id`           AS `m_story_chat_post__m_story_chat_talk_id`,\n" +
                "    `m_story_chat_post`.`icon_file_name`                 AS `m_story_chat_post__icon_file_name`,\n" +
                "    `m_story_chat_post`.`member_count`\t                 AS `m_story_chat_post__member_count`,\n" +
                "    `m_story_chat_post`.`name`                           AS `m_story_chat_post__name`,\n" +
                "    `m_story_chat_post`.`post_time`                      AS `m_story_chat_post__post_time`,\n" +
                "    `m_story_chat_post`.`body`                           AS `m_story_chat_post__body`,\n" +
                "    `m_story_chat_post`.`stamp_image_file_name`          AS `m_story_chat_post__stamp_image_file_name`,\n" +
                "    `m_story_chat_post`.`post_image_file_name`           AS `m_story_chat_post__post_image_file_name`,\n" +
                "    `m_story_chat_post`.`post_image_thumbnail_file_name` AS `m_story_chat_post__post_image_thumbnail_file_name`,\n" +
                "    `m_story_chat_post`.`m_effect_set_id`      \t\t\t AS `m_story_chat_post__m_effect_set_id`,\n" +
                "    `m_story_chat_post`.`send_wait_time`                 AS `m_story_chat_post__send_wait_time`,\n" +
                "    `m_story_chat_post`.`read_wait_time`                 AS `m_story_chat_post__read_wait_time`,\n" +
                "    `m_story_chat_post`.`read_flag`                      AS `m_story_chat_post__read_flag`\n" +
                "FROM\n" +
                "    `m_story_chat_post`\n" +
                "INNER JOIN\n" +
                "    `m_story_chat_talk`\n" +
                "    ON (\n" +
                "        `m_story_chat_talk`.`m_story_chat_talk_id` = `m_story_chat_post`.`m_story_chat_talk_id`\n" +
                "    AND `m_story_chat_talk`.`del_flag` = 0\n" +
                "    )\n" +
                "  WHERE `m_story_chat_post`.`m_story_chat_talk_id` = ?\n" +
                "    AND `m_story_chat_post`.`del_flag` = 0\n" +
                "ORDER BY\n" +
                "    `m_story_chat_post`.`sort_number` ASC\n" +
                "\t\t\t");
            return query.ToString();
        }
    }

    protected override IList<object> ParamList
    {
        get { return _ParamList; }
    }

    /// <summary>
    /// Nothing is filtered or merged here: the list has exactly one entry per returned row, in
    /// sort_number order.
    /// </summary>
    protected override IList<DoubtTwoStoryChatPostDto> GetResult(IList<VFJsonDictionary> result)
    {
        List<DoubtTwoStoryChatPostDto> posts = new List<DoubtTwoStoryChatPostDto>();
        foreach (VFJsonDictionary record in result)
        {
            posts.Add(CreateDto(record));
        }
        return posts;
    }

    /// <summary>
    /// Empty strings become null for Friend, Text and PostTime, and PostDate is always a single
    /// space. Before the body is wrapped in a VFMessage, StringUtil.ReplaceUserName processes it.
    /// </summary>
    private DoubtTwoStoryChatPostDto CreateDto(VFJsonDictionary record)
    {
        DoubtTwoStoryChatPostDto post = new DoubtTwoStoryChatPostDto();

        string name = record.GetString(Key.m_story_chat_post__name, string.Empty);
        post.Friend = string.IsNullOrEmpty(name) ? null : name;

        string body = record.GetString(Key.m_story_chat_post__body, string.Empty);
        post.Text = string.IsNullOrEmpty(body) ? null : new VFMessage(StringUtil.ReplaceUserName(body));

        post.PostDate = " ";

        string postTime = record.GetString(Key.m_story_chat_post__post_time, string.Empty);
        post.PostTime = string.IsNullOrEmpty(postTime) ? null : postTime;

        // The icon is created even when its file name is empty. Unlike the SNS DAO, no '.png' is
        // appended to any file name here.
        post.Icon = new DlTexture(record.GetString(Key.m_story_chat_post__icon_file_name, string.Empty));

        string stampFile = record.GetString(Key.m_story_chat_post__stamp_image_file_name, string.Empty);
        if (!string.IsNullOrEmpty(stampFile))
        {
            post.Stamp = new DlTexture(stampFile);
        }

        // The full image is read only when a thumbnail exists, so a full image without a thumbnail
        // is ignored.
        string thumbnailFile = record.GetString(Key.m_story_chat_post__post_image_thumbnail_file_name, string.Empty);
        if (!string.IsNullOrEmpty(thumbnailFile))
        {
            post.Thumbnail = new DlTexture(thumbnailFile);
            string imageFile = record.GetString(Key.m_story_chat_post__post_image_file_name, string.Empty);
            if (!string.IsNullOrEmpty(imageFile))
            {
                post.Image = new DlTexture(imageFile);
            }
        }

        post.EffectSetId = record.GetInt(Key.m_story_chat_post__m_effect_set_id, 0);
        post.WaitTime = record.GetFloat(Key.m_story_chat_post__send_wait_time, 0f);
        post.ReadTime = record.GetFloat(Key.m_story_chat_post__read_wait_time, 0f);
        // A missing read flag counts as read. member_count becomes the maximum number of read
        // marks.
        post.IsRead = record.GetBool(Key.m_story_chat_post__read_flag, true);
        post.MaxReadMarkCount = record.GetInt(Key.m_story_chat_post__member_count, 0);
        return post;
    }

    /// <summary>
    /// Names follow the same table__column form as the query's column aliases.
    /// </summary>
    private enum Key
    {
        m_story_chat_talk__m_story_chat_talk_id = 0,
        m_story_chat_talk__name = 1,
        m_story_chat_post__icon_file_name = 2,
        m_story_chat_talk__headline = 3,
        m_story_chat_talk__unread_badge_number = 4,
        m_story_chat_post__m_story_chat_post_id = 5,
        m_story_chat_post__m_story_chat_talk_id = 6,
        m_story_chat_post__name = 7,
        m_story_chat_post__post_time = 8,
        m_story_chat_post__body = 9,
        m_story_chat_post__post_image_file_name = 10,
        m_story_chat_post__post_image_thumbnail_file_name = 11,
        m_story_chat_post__m_effect_set_id = 12,
        m_story_chat_post__stamp_image_file_name = 13,
        m_story_chat_post__send_wait_time = 14,
        m_story_chat_post__read_wait_time = 15,
        m_story_chat_post__read_flag = 16,
        m_story_chat_post__member_count = 17,
    }
}
