/*
 * Exposes one shared texture for the end-info back button, created once.
 */
using LANNEZO.Core;

/// <summary>
/// 恋愛パートのエンド情報のテクスチャ
/// </summary>
public class LovePartEndInfoTexture
{
	public static readonly IVFTexture BackButton = new DlTexture("lovepart_endinfo_back_button.png");
}
