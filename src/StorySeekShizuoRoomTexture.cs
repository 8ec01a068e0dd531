using LANNEZO.Core;

/// <summary>
/// 捜索(部屋)のテクスチャ
/// </summary>
public class StorySeekShizuoRoomTexture
{
	public static readonly IVFTexture Background = new DlTexture("storyseek_shizuoroom_background.png");
}
