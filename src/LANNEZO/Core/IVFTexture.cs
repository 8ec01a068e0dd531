/*
 * Texture resource subtype whose GetTexture method returns a Unity Texture2D.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFTexture : IVFResource
    {
        /// <summary>アセットバンドルからテクスチャを取得します</summary>
        /// <returns>テクスチャ</returns>
        Texture2D GetTexture();
    }
}
