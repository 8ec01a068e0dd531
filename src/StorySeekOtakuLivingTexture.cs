using LANNEZO.Core;

/// <summary>
/// 捜索(部屋)のテクスチャ
/// </summary>
public class StorySeekOtakuLivingTexture
{
	public static readonly IVFTexture Background = new DlTexture("storyseek_otakuliving_background.png");
}
