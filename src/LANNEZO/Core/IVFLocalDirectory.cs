/*
 * Directory contract adding a download flag and a free-space figure held as a long.
 */
namespace LANNEZO.Core
{
    public interface IVFLocalDirectory : IVFDirectory
    {
        bool IsDownload { get; }
        
        /// <summary>空き容量</summary>
        long FreeSize { get; }
    }
}
