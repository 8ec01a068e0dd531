/*
 * Holds the two textures of the Doubt Two lead popup, both loaded from the same resource
 * directory.
 */
using LANNEZO.Core;

public class DoubtTwoLeadPopupTexture
{
    public static readonly IVFTexture Background = new VFTexture("bg_doubt_2_lead_popup_base.png", ResourceDirectory.DoubtTwoMypageTexture);

    public static readonly IVFTexture EntryButton = new VFTexture("button_doubt_2_lead_popup_start.png", ResourceDirectory.DoubtTwoMypageTexture);
}
