using LANNEZO.Core;

/// <summary>
/// 捜索(部屋)のテクスチャ
/// </summary>
public class StorySeekYuikawaRoomTexture
{
	public static readonly IVFTexture Background = new DlTexture("storyseek_yuikawaroom_background.png");
}
