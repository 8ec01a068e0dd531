/*
 * Holds the texture references for the start screen and its checkboxes, each naming a PNG in the
 * StartTexture resource directory. The fields are static readonly, so each is created once and
 * shared by every builder that reads it.
 */
using UnityEngine;
using LANNEZO.Core;


public static class StartTexture
{
    public static readonly IVFTexture Background = new VFTexture("bg_start.png", ResourceDirectory.StartTexture);
    /// <summary>
    /// StartScene uses this as the texture of its full-screen start button.
    /// </summary>
    public static readonly IVFTexture CommonBackground = new VFTexture("bg_common_start.png", ResourceDirectory.StartTexture);
    public static readonly IVFTexture DoubtTwoReleaseBackground = new VFTexture("d2_bg_start.png", ResourceDirectory.StartTexture);
    public static readonly IVFTexture Start = new VFTexture("button_start_tap.png", ResourceDirectory.StartTexture);
    public static readonly IVFTexture Transfer = new VFTexture("button_start_transfer.png", ResourceDirectory.StartTexture);
    public static readonly IVFTexture ReDownload = new VFTexture("button_start_download.png", ResourceDirectory.StartTexture);

    public static readonly IVFTexture CheckboxNotChecked = new VFTexture("button_check_box_check_off.png", ResourceDirectory.StartTexture);
    public static readonly IVFTexture CheckboxChecked = new VFTexture("button_check_box_check_on.png", ResourceDirectory.StartTexture);
}
