/*
 * Gives named access to the sprites of one resource atlas. The single instance is created
 * statically, and each public field looks up one sprite by name from it when the class is
 * initialized. The Name and LocalDir overrides supply the base class with the atlas name and the
 * local directory to use.
 */
using LANNEZO.Core;

public class EventEndSelectAtlas : AbstractVFResourceAtlas {
    const string AtlasName = "EventEndSelectAtlas";

    private EventEndSelectAtlas() { }

    /// <summary>
    /// Static initializers run in textual order, so this field must stay above the sprite fields.
    /// If it moved below them, their GetSprite calls would run while it is still null.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new EventEndSelectAtlas();

    public static readonly IVFSprite EventMotedoCoinPurchaseButton = ResourceAtlas.GetSprite("button_event_endselect_coin");
    public static readonly IVFSprite ProceedButton                 = ResourceAtlas.GetSprite("button_event_endselect_go_end");
    public static readonly IVFSprite BonusBalloon                  = ResourceAtlas.GetSprite("icon_event_endselect_balloon");
    public static readonly IVFSprite GoodOffTab                    = ResourceAtlas.GetSprite("tab_event_endselect_good_off");
    public static readonly IVFSprite GoodOnTab                     = ResourceAtlas.GetSprite("tab_event_endselect_good_on");
    public static readonly IVFSprite HappyOffTab                   = ResourceAtlas.GetSprite("tab_event_endselect_happy_off");
    public static readonly IVFSprite HappyOnTab                    = ResourceAtlas.GetSprite("tab_event_endselect_happy_on");

    /// <summary>
    /// Binds a sprite name to this class's shared ResourceAtlas instance.
    /// </summary>
    class Sprite : VFSprite {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    protected override string Name {
        get { return AtlasName; }
    }
    protected override IVFLocalDirectory LocalDir {
        get { return ResourceDirectory.EventEndSelectAtlas; }
    }
}
