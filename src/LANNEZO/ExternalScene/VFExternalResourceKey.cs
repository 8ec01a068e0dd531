/*
 * Field names for external resource entries, including location fields and an atlas field.
 */
namespace LANNEZO.ExternalScene
{
    public enum VFExternalResourceKey
    {
        type,
        resource_type,
        file_name,
        root,
        path,
        server_directory_path,
        name,
        atlas
    }
}
