/*
 * Resource kinds an external resource entry can declare, ending with other and sprite.
 */
namespace LANNEZO.ExternalScene
{
    public enum VFExternalResourceType
    {
        atlas,
        texture,
        bgm,
        se,
        font,
        asset_bundle,
        animation,
        movie,
        lwf,
        other,
        sprite
    }
}
