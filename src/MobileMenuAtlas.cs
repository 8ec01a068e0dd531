/*
 * Declares the mobile menu's sprite atlas: a background, six menu icons and a close button, each
 * built by the nested Sprite class against one shared atlas instance that is tied to a local
 * resource directory.
 */
using UnityEngine;
using LANNEZO.Core;

public class MobileMenuAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// This stays above the sprite fields because static initializers run in text order, so each
    /// Sprite receives an already-set atlas.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new MobileMenuAtlas();
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.MobileMenuAtlas; } }

    public static readonly IVFSprite Background = new Sprite("bg_mobile");
    public static readonly IVFSprite StorySnsIcon = new Sprite("button_mobile_storysns");
    public static readonly IVFSprite StoryChatIcon = new Sprite("button_mobile_storychat");
    public static readonly IVFSprite NotesIcon = new Sprite("button_mobile_note");
    public static readonly IVFSprite WhoisdoubtIcon = new Sprite("button_mobile_whoisdoubt");
    public static readonly IVFSprite CharaProfileIcon = new Sprite("button_mobile_character");
    public static readonly IVFSprite HowtoplayIcon = new Sprite("button_mobile_howtoplay");
    public static readonly IVFSprite CloseButton = new Sprite("button_mobile_close");

    private const string AtlasName = "MobileMenuAtlas";

    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }
}
