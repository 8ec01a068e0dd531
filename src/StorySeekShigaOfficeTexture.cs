using LANNEZO.Core;

/// <summary>
/// 捜索(部屋)のテクスチャ
/// </summary>
public class StorySeekShigaOfficeTexture
{
	public static readonly IVFTexture Background = new DlTexture("storyseek_shigaoffice_background.png");
}
