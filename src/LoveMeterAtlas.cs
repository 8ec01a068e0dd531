/*
 * Declares the love meter's sprite atlas, with one shared instance and four sprite handles that
 * each refer back to that instance.
 */
using UnityEngine;
using LANNEZO.Core;

public class LoveMeterAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// This is declared above the sprite fields because static initializers run in text order, so
    /// it is already set when each Sprite passes it to its base.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new LoveMeterAtlas();
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.LoveMeterAtlas; } }

    public static readonly IVFSprite BaseTop = new Sprite("bg_pop_top");
    public static readonly IVFSprite BaseBottom = new Sprite("bg_pop_bottom");
    public static readonly IVFSprite Body = new Sprite("object_display");
    public static readonly IVFSprite Needle = new Sprite("object_needle");

    private const string AtlasName = "LoveMeterAtlas";

    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }
}
