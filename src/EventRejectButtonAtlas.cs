/*
 * Defines the sprite atlas for the event reject link button sprite. It is exposed through one
 * shared instance, whose name and local directory the base class reads.
 */
using LANNEZO.Core;
public class EventRejectButtonAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "EventRejectButtonAtlas";

    /// <summary>
    /// Private, so the only instance is the static one created below.
    /// </summary>
    private EventRejectButtonAtlas()
    {
    }

    /// <summary>
    /// EventRejectEntryボタンのSpriteAtlas。
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new EventRejectButtonAtlas();

    /// <summary>
    /// マイページエントリーボタン。
    /// </summary>
    public static readonly IVFSprite EventRejectLinkButton = new Sprite("button_mypage_link_event_reject_000");


    /// <summary>
    /// このAtlasのスプライト。
    /// </summary>
    private class Sprite : VFSprite
    {
        /// <summary>
        /// Static fields are initialized in text order, so ResourceAtlas is already set when
        /// EventRejectLinkButton builds its sprite with it.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }



    /// <summary>
    /// AtlasName。
    /// </summary>
    protected override string Name
    {
        get { return AtlasName; }
    }

    /// <summary>
    /// LocalDirectory。
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        get
        {
            return ResourceDirectory.EventRejectButtonAtlas;
        }
    }


}
