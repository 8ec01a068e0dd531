/*
 * Holds four shared textures created once as static fields from file names: two file backgrounds
 * and two save buttons, each wrapped in DlTexture.
 */
using LANNEZO.Core;

/// <summary>
/// テクスチャを扱うクラスっぽいもの
/// </summary>
public class OtokofileTexture
{
    public static readonly IVFTexture OtokoFileBackground = new DlTexture("bg_event_otokofile.png");
    public static readonly IVFTexture OnnaFileBackground = new DlTexture("d2_bg_onnafile.png");

    public static readonly IVFTexture StillSave = new DlTexture("button_event_otokofile_save_illust.png");
    public static readonly IVFTexture FileSave = new DlTexture("button_event_otokofile_save_file.png");
}
