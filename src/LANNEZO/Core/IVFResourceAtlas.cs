using UnityEngine;


namespace LANNEZO.Core
{
    /// <summary>
    /// GetSprite pairs this atlas with a sprite name to form an IVFSprite.
    /// </summary>
    public interface IVFResourceAtlas : IVFResource
    {
        /// <summary>アセットバンドルからアトラスを取得します</summary>
        /// <returns>UI アトラス</returns>
        UIAtlas GetUIAtlas();

        /// <summary>スプライトを取得する</summary>
        /// <param name="spriteName">Sprite の名前</param>
        /// <returns>Sprite</returns>
        IVFSprite GetSprite(string spriteName);
    }
}
