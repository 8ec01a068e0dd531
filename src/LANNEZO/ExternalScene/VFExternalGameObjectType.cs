/*
 * Kinds of external game objects, from images and labels to web views, LWF, purchase and movie.
 */
namespace LANNEZO.ExternalScene
{
    public enum VFExternalGameObjectType
    {
        image,
        button,
        label,
        input,
        panel,
        scroll_view,
        prefab,
        web_view,
        lwf,
        purchase,
        movie
    }
}
