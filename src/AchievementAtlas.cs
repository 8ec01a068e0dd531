/*
 * Names sprites that all come from one atlas, and tells the base class that atlas's name and local
 * directory.
 */
using LANNEZO.Core;

public class AchievementAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "AchievementAtlas";

    /// <summary>
    /// Must stay above the sprite fields: static initializers run in textual order, so moving it
    /// down would hand null to each Sprite constructor.
    /// </summary>
    static private readonly VFAtlas ResourceAtlas = new VFAtlas(AtlasName, ResourceDirectory.AchievementAtlas);

    public static readonly IVFSprite EndDetailButton = new Sprite("button_achievement_end_detail");

    public static readonly IVFSprite EndSelectButton = new Sprite("button_achievement_endselect");

    public static readonly IVFSprite HorizontalLine = new Sprite("object_achievement_line");

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.AchievementAtlas; }
    }

    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) {}
    }
}
