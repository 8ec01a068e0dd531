using LANNEZO.Core;

/// <summary>
/// 捜索(部屋)のテクスチャ
/// </summary>
public class StorySeekShigaRoomKitchenTexture
{
	public static readonly IVFTexture Background = new DlTexture("storyseek_shigaroomkitchen_background.png");
}
