/*
 * Exposes the judge comment sprites as static fields, each looked up by key from one shared
 * instance of this atlas, whose name and local directory come from the overrides below.
 */
using LANNEZO.Core;

public class JudgeCommentAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "JudgeCommentAtlas";

    /// <summary>
    /// Static initializers run in textual order, so this instance must stay above the sprite
    /// fields, or every GetSprite call would run on null.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new JudgeCommentAtlas();

    public static readonly IVFSprite GoodComment = ResourceAtlas.GetSprite("object_judge_comment_good");

    public static readonly IVFSprite BadComment = ResourceAtlas.GetSprite("object_judge_comment_bad");

    public static readonly IVFSprite SelectGoodIcon = ResourceAtlas.GetSprite("object_judge_comment_icon_good");
    public static readonly IVFSprite SelectBadIcon = ResourceAtlas.GetSprite("object_judge_comment_icon_bad");

    public static readonly IVFSprite NotSelectGoodIcon = ResourceAtlas.GetSprite("object_judge_comment_icon_good_off");
    public static readonly IVFSprite NotSelectBadIcon = ResourceAtlas.GetSprite("object_judge_comment_icon_bad_off");

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.JudgeComment; }
    }
}
