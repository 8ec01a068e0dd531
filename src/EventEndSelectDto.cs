/*
 * Carries the values the event end selection screen needs. These are two motedo counts, five
 * textures and a list of bonus request banner textures.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EventEndSelectDto {
    public int CurrentEventMotedo { get; set; }
    public int HappyRequireEventMotedo { get; set; }
    public IVFTexture BackgroundImage { get; set; }
    public IVFTexture HeaderBannerImage { get; set; }
    public IVFTexture GoodBodyImage { get; set; }
    public IVFTexture HappyBodyImage { get; set; }
    public IVFTexture ProceedEndButtonImage { get; set; }
    public IList<IVFTexture> BonusRequestBannerImageList { get; set; }
}
