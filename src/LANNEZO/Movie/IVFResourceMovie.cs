/*
 * Movie resource adding one flag, IsStreaminAssets, under that exact spelling.
 */
using LANNEZO.Core;

namespace LANNEZO.Movie
{
    public interface IVFResourceMovie : IVFResource
    {
        bool IsStreaminAssets { get; }
    }
}
