/*
 * Resource contract that also hands out its Unity AssetBundle through GetAssetBundle.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFAssetBundle : IVFResource
    {
        AssetBundle GetAssetBundle();
    }
}
