/*
 * Top-level kinds of external JSON entries; each key enum in this namespace also starts with type.
 */
namespace LANNEZO.ExternalScene
{
    public enum VFExternalJsonType
    {
        scene,
        process,
        dao,
        game_object,
        resource,
        cgi,
    }
}
