/*
 * Resource subtype with one typed accessor, GetAnimation, returning a Unity AnimationClip.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFResourceAnimation : IVFResource
    {
        /// <summary>アセットバンドルからアニメーションクリップを取得します</summary>
        /// <returns>アニメーションクリップ</returns>
        AnimationClip GetAnimation();
    }
}
