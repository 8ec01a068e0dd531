/*
 * Describes SQLite files in the persistent download directory by file name. Most static properties
 * build a new instance on every access from a file name held by a SessionManager section. The
 * result therefore follows whatever story, seek or judge data is current when the property is
 * read. Tmp instead always uses a fixed name, and the private constructor keeps creation inside
 * these properties.
 */
using LANNEZO.Core;

/// <summary>
/// SQLiteマスタ
/// </summary>
public class ResourceSqlite : AbstractVFResource
{
    protected override IVFLocalDirectory LocalDir
    {
        get { return VFDownloadDirectory.Persistent; }
    }

    protected override string Name
    {
        get { return _Name; }
    }

    private string _Name;

    private ResourceSqlite(string name)
    {
        this._Name = name;
    }

    /// <summary>
    /// A fresh object on each access; a caller that keeps it keeps the file name read at that
    /// moment, even if the session later changes.
    /// </summary>
    public static IVFResource StoryChat
    {
        get
        {
            return new ResourceSqlite(SessionManager.Story.StoryChatScriptFileName);
        }
    }

    public static IVFResource GroupStoryChat
    {
        get
        {
            return new ResourceSqlite(SessionManager.Story.GroupChatScriptFileName);
        }
    }

    public static IVFResource StorySns
    {
        get
        {
            return new ResourceSqlite(SessionManager.Story.StorySnsScriptFileName);
        }
    }

    public static IVFResource Evidence
    {
        get
        {
            return new ResourceSqlite(SessionManager.Story.StoryEvidenceScriptFileName);
        }
    }

    public static IVFResource Memo
    {
        get
        {
            return new ResourceSqlite(SessionManager.Story.StoryMemoScriptFileName);
        }
    }

    public static IVFResource StorySelection
    {
        get
        {
            return new ResourceSqlite(SessionManager.Story.StorySelectionScriptFileName);
        }
    }

    public static IVFResource StorySelectionChara
    {
        get
        {
            return new ResourceSqlite(SessionManager.Story.StorySelectionCharaScriptFileName);
        }
    }

    public static IVFResource EventStorySelectionChara
    {
        get
        {
            return new ResourceSqlite(SessionManager.Story.EventStorySelectionCharaFileName);
        }
    }

    /// <summary>
    /// Takes its name from SessionManager.StorySeek rather than Story, unlike the entries above.
    /// </summary>
    public static IVFResource EventStorySeek
    {
        get
        {
            return new ResourceSqlite(SessionManager.StorySeek.EventObjectInfoSqliteFileName);
        }
    }

    /// <summary>
    /// The two judge entries draw on separate sections, Judge here and JudgeStory below.
    /// </summary>
    public static IVFResource JudgeApproachSelection
    {
        get
        {
            return new ResourceSqlite(SessionManager.Judge.JudgeApproachSelectionFileName);
        }
    }

    public static IVFResource JudgeCommentEffect
    {
        get
        {
            return new ResourceSqlite(SessionManager.JudgeStory.JudgeCommentEffectScriptFileName);
        }
    }

    /// <summary>
    /// Same fixed name as ResourceTmpSqlite.Tmp, but resolved in the persistent download directory
    /// instead of StreamingAssets.
    /// </summary>
    public static IVFResource Tmp
    {
        get
        {
            return new ResourceSqlite("rs.tmp");
        }
    }
}
