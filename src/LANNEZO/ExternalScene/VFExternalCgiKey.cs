/*
 * Field names for an external cgi entry: type, server directory path, cgi name, parameter
 * dictionary.
 */
namespace LANNEZO.ExternalScene
{
    public enum VFExternalCgiKey
    {
        type,
        server_directory_path,
        cgi_name,
        param_dic
    }
}
