/*
 * Defines the header's sprite atlas. One static instance supplies the atlas name and its local
 * directory, and each public static field is a named sprite tied to that instance through the
 * nested Sprite class.
 */
using UnityEngine;
using LANNEZO.Core;

public class HeaderAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// This must stay above the sprite fields. Static initialisers run in textual order, and every
    /// Sprite constructor passes this instance to its base.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new HeaderAtlas();

    public static readonly IVFSprite HeaderBackground = new Sprite("bg_header_slice");

    public static readonly IVFSprite StatusButton = new Sprite("button_header_status");

    public static readonly IVFSprite Ticket = new Sprite("object_header_ticket");

    public static readonly IVFSprite Coin = new Sprite("object_header_coin");

    public static readonly IVFSprite GagetOn = new Sprite("object_header_gage_on");

    public static readonly IVFSprite GageOff = new Sprite("object_header_gage_off");

    public static readonly IVFSprite ShopButton = new Sprite("button_header_shop_01");

    public static readonly IVFSprite ValueBase = new Sprite("object_header_value_base_slice");

    /// <summary>
    /// Binds a sprite name to this atlas, so the fields above only need to give the sprite name.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "HeaderAtlas";

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.HeaderAtlas; }
    }
}
