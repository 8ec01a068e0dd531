/*
 * Holds static texture references for the appeal-time screens: four bundled backgrounds are loaded
 * by name from the AppealTimeTexture resource directory, while three fever banner images are
 * DlTexture instances referenced by full .png file name.
 */
using LANNEZO.Core;

public class AppealTimeTexture
{
    // トップ背景
    public static readonly IVFTexture TopBackground = new VFTexture("bg_appealtime_top", ResourceDirectory.AppealTimeTexture, null);

    #region リザルト背景

    // アピールタイムリザルト - 神成功背景
    public static readonly IVFTexture ResultExcellentBackground = new VFTexture("bg_appealtime_result_excellent", ResourceDirectory.AppealTimeTexture, null);

    // アピールタイムリザルト - 成功背景
    public static readonly IVFTexture ResultGoodBackground = new VFTexture("bg_appealtime_result_normal", ResourceDirectory.AppealTimeTexture, null);
    #endregion

    // アピールタイム説明の背景
    public static readonly IVFTexture ExplanationBackground = new VFTexture("bg_appealtime_popup_explain", ResourceDirectory.AppealTimeTexture, null);

    /// <summary>
    /// フィーバー
    /// </summary>
    public static readonly IVFTexture FeverBannerAreaTop = new DlTexture("object_appealtime_fever_banner_area_top.png");

    /// <summary>
    /// Fever banner variant for the success result, created the same way as the top banner.
    /// </summary>
    public static readonly IVFTexture FeverBannerAreaSuccess = new DlTexture("object_appealtime_fever_banner_area_success.png");

    /// <summary>
    /// Fever banner variant for the excellent result.
    /// </summary>
    public static readonly IVFTexture FeverBannerAreaExcellent = new DlTexture("object_appealtime_fever_banner_area_excellent.png");
}
