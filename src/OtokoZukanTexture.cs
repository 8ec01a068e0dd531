/*
 * Declares the downloadable textures used by the zukan screens as static readonly fields, each
 * created once from its file name and shared by every user of the class.
 */
using LANNEZO.Core;

public class OtokoZukanTexture
{
    /// <summary>
    /// Each tab has an off and an on texture, and the file list, bonus and ranking tabs each get
    /// such a pair.
    /// </summary>
    public static readonly IVFTexture OtokoFileListOffTab = new DlTexture("tab_otoko_onna_zukan_file_tab_off.png");
    public static readonly IVFTexture OtokoFileListOnTab = new DlTexture("tab_otoko_onna_zukan_file_tab_on.png");

    public static readonly IVFTexture ZukanBonusOffTab = new DlTexture("tab_otoko_onna_zukan_bonus_tab_off.png");
    public static readonly IVFTexture ZukanBonusOnTab = new DlTexture("tab_otoko_onna_zukan_bonus_tab_on.png");

    public static readonly IVFTexture ZukanRankingOffTab = new DlTexture("tab_otoko_onna_zukan_ranking_tab_off.png");
    public static readonly IVFTexture ZukanRankingOnTab = new DlTexture("tab_otoko_onna_zukan_ranking_tab_on.png");

    /// <summary>
    /// These are the backgrounds for the main screen, the onna file view and the explanation page,
    /// plus the explanation button texture.
    /// </summary>
    public static readonly IVFTexture Background = new DlTexture("bg_otoko_onna_zukan.png");
    public static readonly IVFTexture OnnaFileBackground = new DlTexture("d2_bg_onnafile.png");
    public static readonly IVFTexture ZukanExplanationBackground = new DlTexture("bg_whats_otoko_onna_zukan.png");
    public static readonly IVFTexture ZukanExplanationButton = new DlTexture("button_otoko_onna_zukan_whats_zukan.png");

    /// <summary>
    /// Icons and pulldown pieces used by the ranking tab.
    /// </summary>
    public static readonly IVFTexture RankingMyfileIcon = new DlTexture("object_otoko_onna_zukan_ranking_myfile.png");
    public static readonly IVFTexture RankingMyfileTapIcon = new DlTexture("object_otoko_onna_zukan_ranking_tap.png");
    public static readonly IVFTexture RankingPulldownBase = new DlTexture("object_otokozukan_pulldown_base_slice.png");
    public static readonly IVFTexture RankingPulldownLine = new DlTexture("object_otokozukan_pulldown_line.png");
}
