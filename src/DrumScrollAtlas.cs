/*
 * Sprite atlas for the drum scroll, exposing one sprite bound to this class's single instance.
 */
using LANNEZO.Core;

public class DrumScrollAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "DrumScrollAtlas";

    /// <summary>
    /// Static initializers run in textual order, so this is set before Base needs it.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new DrumScrollAtlas();

    public static readonly IVFSprite Base = new DrumScrollSprite("object_doubt_choice_base_slice");

    protected override string Name
    {
        get { return AtlasName; }
    }

    private class DrumScrollSprite : VFSprite
    {
        public DrumScrollSprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }
}
