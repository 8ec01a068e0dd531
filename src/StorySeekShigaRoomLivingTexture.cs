using LANNEZO.Core;

/// <summary>
/// 捜索(部屋)のテクスチャ
/// </summary>
public class StorySeekShigaRoomLivingTexture
{
	public static readonly IVFTexture Background = new DlTexture("storyseek_shigaroomliving_background.png");
}
