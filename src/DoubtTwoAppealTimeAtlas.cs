/*
 * Declares the appeal-time atlas and its named sprites. Each nested Sprite binds its sprite name
 * to the shared ResourceAtlas instance. Name and LocalDir tell the base class the atlas name and
 * its resource directory.
 */
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoAppealTimeAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Must stay above the sprite fields, because static initializers run in textual order. Moved
    /// below them, each Sprite would be built with a null atlas.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new DoubtTwoAppealTimeAtlas();

    public static readonly IVFSprite AppealTimeFeverIcon1 = new Sprite("object_appealtime_result_fever_01");
    public static readonly IVFSprite AppealTimeFeverIcon2 = new Sprite("object_appealtime_result_fever_02");
    public static readonly IVFSprite AppealTimeResultFever  = new Sprite("object_appealtime_result_get_motedo_fever");

    public static readonly IVFSprite StaminaRecoverButton  = new Sprite("button_popup_stamina_recover");
    public static readonly IVFSprite GoCoinShopButton = new Sprite("button_go_coinshop");

    public static readonly IVFSprite ObjectPopupCharmBishopRight = new Sprite("object_popup_charm_bishop_right");

    protected override string Name
    {
        get
        {
            return AtlasName;
        }
    }
    
    protected override IVFLocalDirectory LocalDir
    {
        get
        {
            return ResourceDirectory.AppealTimeAtlas;
        }
    }
    
    private const string AtlasName = "AppealTimeAtlas";

    private class Sprite : VFSprite
    {
        public Sprite (string name) : base (ResourceAtlas, name)
        {

        }
    }
}
