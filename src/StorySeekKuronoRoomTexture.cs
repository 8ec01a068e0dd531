/*
 * Room story seek textures, each a static DlTexture built once from "storyseek_kuronoroom_" plus
 * the snake-cased field name, so DocumentBox gives "storyseek_kuronoroom_document_box.png".
 */
using LANNEZO.Core;

/// <summary>
/// 捜索(部屋)のテクスチャ
/// </summary>
public class StorySeekKuronoRoomTexture
{
	/// <summary>
	/// This room has only one background texture, unlike the office's two.
	/// </summary>
	public static readonly IVFTexture Background = new DlTexture("storyseek_kuronoroom_background.png");
	public static readonly IVFTexture DocumentBox = new DlTexture("storyseek_kuronoroom_document_box.png");
	public static readonly IVFTexture MyGraduation = new DlTexture("storyseek_kuronoroom_my_graduation.png");
	public static readonly IVFTexture Photo = new DlTexture("storyseek_kuronoroom_photo.png");
	public static readonly IVFTexture PotPlant = new DlTexture("storyseek_kuronoroom_pot_plant.png");
	public static readonly IVFTexture Sofa = new DlTexture("storyseek_kuronoroom_sofa.png");
	public static readonly IVFTexture Sundries = new DlTexture("storyseek_kuronoroom_sundries.png");
}
