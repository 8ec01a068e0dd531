/*
 * LWF resource that also gives its local texture directory and texture file extension.
 */
using LANNEZO.Core;

namespace LANNEZO.Lwf
{
    public interface IVFResourceLwf : IVFResource
    {
        IVFLocalDirectory TextureDir { get; }
        string TextureExtention { get; }
    }
}
