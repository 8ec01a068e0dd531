/*
 * Holds two shared downloaded textures for the header background and status button.
 */
using LANNEZO.Core;

public class HeaderTexture
{
    public static readonly IVFTexture DoubtTwoHeaderBg = new DlTexture("d2_bg_header_sliced.png");
    public static readonly IVFTexture DoubtTwoStatus = new DlTexture("d2_button_header_status.png");
}
