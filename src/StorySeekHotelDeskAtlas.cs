/*
 * Defines the sprites of the hotel desk atlas, kept in the story seek event atlas directory, each
 * bound by name to one shared atlas instance.
 */
using LANNEZO.Core;

public class StorySeekHotelDeskAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "StorySeekHotelDeskAtlas";

    /// <summary>
    /// This is declared before the sprites so that C# initialises it first; otherwise each Sprite
    /// would receive null.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekHotelDeskAtlas();

    public static readonly IVFSprite Background = new Sprite("bg_hotel_desk");
    public static readonly IVFSprite Plot = new Sprite("plot");
    public static readonly IVFSprite Novel = new Sprite("novel");
    public static readonly IVFSprite Memo = new Sprite("memo");
    public static readonly IVFSprite Clock = new Sprite("clock");
    public static readonly IVFSprite NotePc = new Sprite("note_pc");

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
            return ResourceDirectory.EventStorySeekAtlas;
        }
    }

    /// <summary>
    /// Binds a sprite name to ResourceAtlas.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }
}
