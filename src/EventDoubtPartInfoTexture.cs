/*
 * Two static downloadable textures, a background and a start button, created once on first use and
 * shared.
 */
using LANNEZO.Core;

/// <summary>
/// イベントの疑惑パート情報のテクスチャ
/// </summary>
public class EventDoubtPartInfoTexture
{
	public static readonly IVFTexture BackGround = new DlTexture("event_doubtpart_info_back_ground.png");
	public static readonly IVFTexture DoubtPartStartButton = new DlTexture("event_doubtpart_info_doubt_part_start_button.png");
}
