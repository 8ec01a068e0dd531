/*
 * Field names for an external scene entry: type, bgm, one dao or a dao list, init, destroy and
 * panels.
 */
namespace LANNEZO.ExternalScene
{
    public enum VFExternalSceneKey
    {
        type,
        bgm,
        dao,
        dao_list,
        init,
        destroy,
        panel_list
    }
}
