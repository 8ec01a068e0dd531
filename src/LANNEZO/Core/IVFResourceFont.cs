/*
 * Font resource subtype whose single GetUIFont method returns a UIFont.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFResourceFont : IVFResource
    {
        /// <summary>アセットバンドルからフォントを取得します</summary>
        /// <returns>フォント</returns>
        UIFont GetUIFont();
    }
}
