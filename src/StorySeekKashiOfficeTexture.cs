/*
 * Textures for the office story seek, each a static DlTexture built once from a png name. The name
 * is "storyseek_kashioffice_" plus the field name in lower snake case, so BgKashiLeft gives
 * "storyseek_kashioffice_bg_kashi_left.png".
 */
using LANNEZO.Core;

/// <summary>
/// 捜索(事務所)のテクスチャ
/// </summary>
public class StorySeekKashiOfficeTexture
{
	/// <summary>
	/// The background has two pictures, left and right.
	/// </summary>
	public static readonly IVFTexture BgKashiLeft = new DlTexture("storyseek_kashioffice_bg_kashi_left.png");
	public static readonly IVFTexture BgKashiRight = new DlTexture("storyseek_kashioffice_bg_kashi_right.png");
	public static readonly IVFTexture Book = new DlTexture("storyseek_kashioffice_book.png");
	/// <summary>
	/// There is one Design picture, while the message class has Design1 and Design2.
	/// </summary>
	public static readonly IVFTexture Design = new DlTexture("storyseek_kashioffice_design.png");
	public static readonly IVFTexture Dustbox = new DlTexture("storyseek_kashioffice_dustbox.png");
	public static readonly IVFTexture Hole1 = new DlTexture("storyseek_kashioffice_hole1.png");
	public static readonly IVFTexture Hole2 = new DlTexture("storyseek_kashioffice_hole2.png");
	public static readonly IVFTexture Hole3 = new DlTexture("storyseek_kashioffice_hole3.png");
	public static readonly IVFTexture Hole4 = new DlTexture("storyseek_kashioffice_hole4.png");
	public static readonly IVFTexture Magazine = new DlTexture("storyseek_kashioffice_magazine.png");
	public static readonly IVFTexture Pc = new DlTexture("storyseek_kashioffice_pc.png");
	public static readonly IVFTexture Poster = new DlTexture("storyseek_kashioffice_poster.png");
	/// <summary>
	/// Reciept has no entry of that name in StorySeekKashiOfficeMessage.
	/// </summary>
	public static readonly IVFTexture Reciept = new DlTexture("storyseek_kashioffice_reciept.png");
	public static readonly IVFTexture Whiteboard = new DlTexture("storyseek_kashioffice_whiteboard.png");
}
