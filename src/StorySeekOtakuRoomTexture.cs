/*
 * Otaku room story seek textures, each a static DlTexture built once from a png name. The name is
 * "storyseek_otakuroom_" plus the field name in lower snake case, so BgOtakuFloor gives
 * "storyseek_otakuroom_bg_otaku_floor.png". Fields are in alphabetical order.
 */
using LANNEZO.Core;

/// <summary>
/// 捜索(オタクの部屋)のテクスチャ
/// </summary>
public class StorySeekOtakuRoomTexture
{
	public static readonly IVFTexture Bed = new DlTexture("storyseek_otakuroom_bed.png");
	/// <summary>
	/// BgOtaku1 to BgOtaku4 and BgOtakuFloor make five background pictures, where the other rooms
	/// shown have one or two.
	/// </summary>
	public static readonly IVFTexture BgOtaku1 = new DlTexture("storyseek_otakuroom_bg_otaku1.png");
	public static readonly IVFTexture BgOtaku2 = new DlTexture("storyseek_otakuroom_bg_otaku2.png");
	public static readonly IVFTexture BgOtaku3 = new DlTexture("storyseek_otakuroom_bg_otaku3.png");
	public static readonly IVFTexture BgOtaku4 = new DlTexture("storyseek_otakuroom_bg_otaku4.png");
	public static readonly IVFTexture BgOtakuFloor = new DlTexture("storyseek_otakuroom_bg_otaku_floor.png");
	/// <summary>
	/// There are two cuffs button pictures, back and forward, and no plain CuffsButton texture.
	/// </summary>
	public static readonly IVFTexture CuffsButtonBack = new DlTexture("storyseek_otakuroom_cuffs_button_back.png");
	public static readonly IVFTexture CuffsButtonForward = new DlTexture("storyseek_otakuroom_cuffs_button_forward.png");
	public static readonly IVFTexture Door = new DlTexture("storyseek_otakuroom_door.png");
	public static readonly IVFTexture Dustbox = new DlTexture("storyseek_otakuroom_dustbox.png");
	/// <summary>
	/// Figure, Floor and Pc have no message of the same base name in StorySeekOtakuRoomMessage.
	/// </summary>
	public static readonly IVFTexture Figure = new DlTexture("storyseek_otakuroom_figure.png");
	public static readonly IVFTexture Floor = new DlTexture("storyseek_otakuroom_floor.png");
	public static readonly IVFTexture IdleCostume = new DlTexture("storyseek_otakuroom_idle_costume.png");
	public static readonly IVFTexture Memo = new DlTexture("storyseek_otakuroom_memo.png");
	public static readonly IVFTexture Pamphlet = new DlTexture("storyseek_otakuroom_pamphlet.png");
	public static readonly IVFTexture Panel = new DlTexture("storyseek_otakuroom_panel.png");
	public static readonly IVFTexture Pc = new DlTexture("storyseek_otakuroom_pc.png");
	public static readonly IVFTexture PosterFront = new DlTexture("storyseek_otakuroom_poster_front.png");
	public static readonly IVFTexture PosterRight = new DlTexture("storyseek_otakuroom_poster_right.png");
	public static readonly IVFTexture Slippers = new DlTexture("storyseek_otakuroom_slippers.png");
	/// <summary>
	/// The wardrobe has closed and open pictures, and it has no message in
	/// StorySeekOtakuRoomMessage.
	/// </summary>
	public static readonly IVFTexture WardrobeClose = new DlTexture("storyseek_otakuroom_wardrobe_close.png");
	public static readonly IVFTexture WardrobeOpen = new DlTexture("storyseek_otakuroom_wardrobe_open.png");
	public static readonly IVFTexture Window = new DlTexture("storyseek_otakuroom_window.png");
}
