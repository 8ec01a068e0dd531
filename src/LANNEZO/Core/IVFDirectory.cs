/*
 * Directory contract giving its own Path and, through GetPath, a path for a file name.
 */
namespace LANNEZO.Core
{
    public interface IVFDirectory
    {
        string Path { get; }
        string GetPath(string fileName);
    }
}
