/*
 * Pairs a sprite name with the atlas resource it belongs to.
 */
namespace LANNEZO.Core
{
    public interface IVFSprite
    {
        IVFResourceAtlas Atlas { get; }
        string SpriteName { get; }
    }
}
