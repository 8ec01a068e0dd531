/*
 * Holds the downloadable textures of the season two story map's doubt part in static read-only
 * fields, each a DlTexture built from one fixed .png name. The fields are created once, when the
 * class is first used, and every caller reads the same instances. Nothing here loads or switches
 * images; it only names them so screens can refer to one shared object per picture.
 */
using LANNEZO.Core;

/// <summary>
/// 2期のストーリーマップ(疑惑パート)のテクスチャ
/// </summary>
public class DoubtTwoStoryMapDoubtPartTexture
{
	public static readonly IVFTexture BgEndSet = new DlTexture("d2_storymap_bg_end_set.png");
	public static readonly IVFTexture ChessShadow = new DlTexture("d2_storymap_chess_shadow.png");
	/// <summary>
	/// The end button and the doubt and event tabs come as Off and On pairs, where each state is a
	/// separate file name and field.
	/// </summary>
	public static readonly IVFTexture DamemberEndButtonOff = new DlTexture("d2_storymap_damember_end_button_off.png");
	public static readonly IVFTexture DamemberEndButtonOn = new DlTexture("d2_storymap_damember_end_button_on.png");
	public static readonly IVFTexture DarkMask = new DlTexture("d2_storymap_dark_mask.png");
	public static readonly IVFTexture EndNewIcon = new DlTexture("d2_storymap_end_new_icon.png");
	public static readonly IVFTexture ExplainEnd = new DlTexture("d2_storymap_explain_end.png");
	public static readonly IVFTexture FreeIcon = new DlTexture("d2_storymap_free_icon.png");
	public static readonly IVFTexture GoToDoubtOne = new DlTexture("d2_storymap_go_to_doubt_one.png");
	public static readonly IVFTexture Goal = new DlTexture("d2_storymap_goal.png");
	public static readonly IVFTexture InvalidEndExplanation = new DlTexture("d2_storymap_invalid_end_explanation.png");
	public static readonly IVFTexture PlayStatusBase = new DlTexture("d2_storymap_play_status_base.png");
	public static readonly IVFTexture TabDoubtOff = new DlTexture("d2_storymap_tab_doubt_off.png");
	public static readonly IVFTexture TabDoubtOn = new DlTexture("d2_storymap_tab_doubt_on.png");
	public static readonly IVFTexture TabEventOff = new DlTexture("d2_storymap_tab_event_off.png");
	public static readonly IVFTexture TabEventOn = new DlTexture("d2_storymap_tab_event_on.png");
	public static readonly IVFTexture TabNewIcon = new DlTexture("d2_storymap_tab_new_icon.png");
	public static readonly IVFTexture TopBlur = new DlTexture("d2_storymap_top_blur.png");
}
