/*
 * Exposes one shared sprite atlas and a fixed set of its sprites as static fields, each looked up
 * by name when the type is initialized. The private constructor leaves ResourceAtlas as the only
 * instance, and its Name and LocalDir overrides supply the atlas name and local directory.
 */
using LANNEZO.Core;

public class OtokoZukanAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "OtokoZukanAtlas";

    private OtokoZukanAtlas()
    {
    }

    /// <summary>
    /// Static initializers run in textual order, so this field must stay above the sprite fields.
    /// If it were moved below them, their GetSprite calls would run on a null reference.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new OtokoZukanAtlas();

    public static readonly IVFSprite FilterAllOnButton = ResourceAtlas.GetSprite("button_event_otokozukan_tab_all_on");
    public static readonly IVFSprite FilterAllOffButton = ResourceAtlas.GetSprite("button_event_otokozukan_tab_all_off");
    public static readonly IVFSprite FilterGainedOnButton = ResourceAtlas.GetSprite("button_event_otokozukan_tab_gained_only_on");
    public static readonly IVFSprite FilterGainedOffButton = ResourceAtlas.GetSprite("button_event_otokozukan_tab_gained_only_off");
    public static readonly IVFSprite UnGainedThumbNail = ResourceAtlas.GetSprite("object_event_icon_otokofile_question");
    public static readonly IVFSprite NewIcon = ResourceAtlas.GetSprite("object_event_otokozukan_icon_new");
    public static readonly IVFSprite VoiceIcon = ResourceAtlas.GetSprite("object_event_otokozukan_icon_voice");
    public static readonly IVFSprite StoryIcon = ResourceAtlas.GetSprite("object_event_otokozukan_icon_story");
    public static readonly IVFSprite PullDownButton = ResourceAtlas.GetSprite("button_event_otokozukan_pulldown_base_slice");
    public static readonly IVFSprite PullDownBackground = ResourceAtlas.GetSprite("object_event_otokozukan_pulldown_base_slice");
    public static readonly IVFSprite PullDownHighlight = ResourceAtlas.GetSprite("object_event_otokozukan_pulldown_highlight_slice");
    public static readonly IVFSprite OtokoZukanExplanationButton = ResourceAtlas.GetSprite("button_event_otokozukan_whats_otokozukan");


    protected override string Name
    {
        get
        {
            return AtlasName;
        }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get
        {
            return ResourceDirectory.OtokoZukanAtlas;
        }
    }

    /// <summary>
    /// Sprite type bound to the shared ResourceAtlas; its constructor only forwards the name.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(OtokoZukanAtlas.ResourceAtlas, name)
        {
        }
    }
}
