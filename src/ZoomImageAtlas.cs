/*
 * Declares the ZoomImageAtlas resource atlas and its sprites. Each nested Sprite binds a sprite
 * name to the single static atlas instance.
 */
using LANNEZO.Core;

public class ZoomImageAtlas : AbstractVFResourceAtlas
{
    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name)
        {
        }
    }

    /// <summary>
    /// 画像アトラス名
    /// </summary>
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
            return ResourceDirectory.ZoomImageAtlas;
        }
    }

    private const string AtlasName = "ZoomImageAtlas";

    /// <summary>
    /// Declared before the sprite fields because static initializers run in textual order. A sprite
    /// initialized above this line would receive a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new ZoomImageAtlas();


    public static readonly IVFSprite ButtonBackStoryChat = new Sprite("button_storychat_back");

    public static readonly IVFSprite ButtonBackStorySns = new Sprite("button_storysns_back");

    public static readonly IVFSprite BarChat = new Sprite("bar_storychat_header_slice");

    public static readonly IVFSprite BarSns = new Sprite("bar_storysns_header_slice");

    #region マスクパーツ
    public static readonly IVFSprite Mask = new Sprite("mask");
    #endregion
}
