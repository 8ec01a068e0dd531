/*
 * Field names for an external dao entry: its type, cgi and callback.
 */
namespace LANNEZO.ExternalScene
{
    public enum VFExternalDaoKey
    {
        type,
        cgi,
        callback
    }
}
