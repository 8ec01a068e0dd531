using LANNEZO.Core;

/// <summary>
/// 捜索(部屋)のテクスチャ
/// </summary>
public class StorySeekShigaRoomStoreroomTexture
{
	public static readonly IVFTexture Background = new DlTexture("storyseek_shigaroomstoreroom_background.png");
}
