/*
 * Holds the DoubtTwo footer pictures as downloadable textures, one static instance per file. The
 * instances are created during the class's static initialization and shared by every caller. The
 * file names already carry ".png" and are handed to DlTexture unchanged.
 */
using LANNEZO.Core;

/// <summary>
/// 2期のフッターのテクスチャ
/// </summary>
public class FooterTexture
{
	/// <summary>
	/// Each name must match a downloaded file exactly, since no extension or prefix is added here.
	/// </summary>
	public static readonly IVFTexture DoubtTwoAppealTime = new DlTexture("d2_footer_appeal_time.png");
	public static readonly IVFTexture DoubtTwoAppealTimeFever = new DlTexture("d2_footer_appeal_time_fever.png");
	public static readonly IVFTexture DoubtTwoEndInfo = new DlTexture("d2_footer_end_info.png");
	public static readonly IVFTexture DoubtTwoEvidenceButton = new DlTexture("d2_footer_evidence_button.png");
	public static readonly IVFTexture DoubtTwoFooterBg = new DlTexture("d2_footer_footer_bg.png");
	public static readonly IVFTexture DoubtTwoHelp = new DlTexture("d2_footer_help.png");
	public static readonly IVFTexture DoubtTwoMobileMenuButton = new DlTexture("d2_footer_mobile_menu_button.png");
	public static readonly IVFTexture DoubtTwoMypage = new DlTexture("d2_footer_mypage.png");
	public static readonly IVFTexture DoubtTwoOtokoZukan = new DlTexture("d2_footer_otoko_zukan.png");
	public static readonly IVFTexture DoubtTwoSettings = new DlTexture("d2_footer_settings.png");
	public static readonly IVFTexture DoubtTwoStoryMap = new DlTexture("d2_footer_story_map.png");
}
