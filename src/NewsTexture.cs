/*****************************************
* @file            NewsTexture.cs
* @brief           NewsTextureのクラスファイル
*****************************************/

using LANNEZO.Core;

/// <summary>
/// ニューステクスチャクラス
/// </summary>
public static class NewsTexture
{
    /// <summary>
    /// Looked up by full file name, extension included, in the news resource directory.
    /// </summary>
    public static readonly IVFTexture NewsBackground = new VFTexture("bg_news_popup.png", ResourceDirectory.News);
}
