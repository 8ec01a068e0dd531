/*
 * Defines a sprite atlas for the mission screens. It reports its name and local directory through
 * overrides of the abstract atlas base, and exposes static sprite handles that each bind a sprite
 * name to one shared atlas instance.
 */
using LANNEZO.Core;

public class MotedoMissionAtlas : AbstractVFResourceAtlas {
    private const string AtlasName = "MotedoMissionAtlas";

    /// <summary>
    /// Static initializers run in textual order, so this field must stay above the sprite fields;
    /// otherwise each Sprite would be constructed with a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new MotedoMissionAtlas();

    public static readonly IVFSprite BgClear = new Sprite("bg_motedomission_clear");
    public static readonly IVFSprite BgUnClear = new Sprite("bg_motedomission_notclear");
    public static readonly IVFSprite AppealTime = new Sprite("button_motedomission_apealtime");
    public static readonly IVFSprite MotedoShop = new Sprite("button_motedomission_shop");
    public static readonly IVFSprite Challenge = new Sprite("button_motedomission_challenge");
    public static readonly IVFSprite Charm = new Sprite("object_button_charm_king");
    public static readonly IVFSprite PopupButton = new Sprite("button_popup_challenge_motedomission");

    protected override string Name {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir {
        get { return ResourceDirectory.MotedoMission; }
    }

    private class Sprite : VFSprite {
        public Sprite(string name)
            : base(ResourceAtlas, name) {
        }
    }
}
