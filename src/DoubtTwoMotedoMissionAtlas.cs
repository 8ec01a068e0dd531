/*
 * Declares a sprite atlas for the Doubt Two mission screens. Each public sprite is bound to one
 * shared atlas instance through the private Sprite subclass, and the overridden Name and LocalDir
 * tell the base class which atlas to use and where it lives.
 */
using LANNEZO.Core;

public class DoubtTwoMotedoMissionAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "DoubtTwoMotedoMissionAtlas";

    /// <summary>
    /// This field must stay above the sprite fields, because static initialisers run in textual
    /// order and the Sprite constructor passes it to the base; placed below them, the sprites would
    /// get null.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new DoubtTwoMotedoMissionAtlas();

    /// <summary>クリア背景</summary>
    public static readonly IVFSprite BgClear = new Sprite("d2_bg_motedomission_clear");
    /// <summary>未クリア背景</summary>
    public static readonly IVFSprite BgUnClear = new Sprite("d2_bg_motedomission_notclear");
    /// <summary>チャレンジ開始ボタン</summary>
    public static readonly IVFSprite Challenge = new Sprite("d2_button_motedomission_challenge");
    /// <summary>解答後の２回目開始ボタン</summary>
    public static readonly IVFSprite AppealTime = new Sprite("button_motedomission_apealtime");
    /// <summary>ショップボタン</summary>
    public static readonly IVFSprite MotedoShop = new Sprite("button_motedomission_shop");
    /// <summary>ポップアップ開始ボタン</summary>
    public static readonly IVFSprite PopupButton = new Sprite("button_popup_challenge_motedomission");

    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.DoubtTwoMotedoMissionAtlas; } }

    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }
}
