/*
 * Declares the sprite atlas for help and setting screens, with the atlas name, its local directory
 * and named sprites for buttons, tabs, toggles and a charm. One static atlas instance backs every
 * sprite, and the nested Sprite class binds each sprite name to that instance.
 */
using UnityEngine;
using LANNEZO.Core;

public class HelpAndSettingAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "HelpAndSettingAtlas";

    public HelpAndSettingAtlas(){}
    
    
    /// <summary>
    /// Static initializers run in textual order, so this instance exists before the sprite fields
    /// further down are built. Moving those fields above it would hand them a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new HelpAndSettingAtlas();

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.HelpAndSettingAtlas; }
    }
    
    public static readonly IVFSprite HowToPlayButton = new Sprite("button_help_howtoplay");
    public static readonly IVFSprite InquiryButton   = new Sprite("button_help_inquiry");
    public static readonly IVFSprite NameEditButton  = new Sprite("button_help_nameedit");
    public static readonly IVFSprite FaqButton       = new Sprite("button_help_faq");
    public static readonly IVFSprite BgmSeButton     = new Sprite("button_help_bgmse");
    public static readonly IVFSprite TransferButton  = new Sprite("button_help_transfer");
    
    public static readonly IVFSprite Charm = new Sprite("object_popup_charm_knight_right");

    public static readonly IVFSprite NameEditOK     = new Sprite("button_help_nameedit_ok");
    public static readonly IVFSprite NameEditRandom = new Sprite("button_help_nameedit_random");
    
    public static readonly IVFSprite SendMailButton = new Sprite("button_help_transfer_send_mail");
    public static readonly IVFSprite TransferDataButton = new Sprite("button_help_transfer_data");

    public static readonly IVFSprite InputTabOff = new Sprite("button_help_transfer_id_input_tab_off");
    public static readonly IVFSprite InputTabOn = new Sprite("button_help_transfer_id_input_tab_on");
    public static readonly IVFSprite ConfirmTabOff  = new Sprite("button_help_transfer_id_tab_off");
    public static readonly IVFSprite ConfirmTabOn   = new Sprite("button_help_transfer_id_tab_on");
    
    /// <summary>
    /// Field names and sprite names pair crosswise here: InvalidOnButton uses the valid_off sprite
    /// and ValidOffButton uses the invalid_on sprite.
    /// </summary>
    public static readonly IVFSprite ValidOnButton = new Sprite("button_story_setting_valid_on");
    public static readonly IVFSprite InvalidOnButton = new Sprite("button_story_setting_valid_off");
    public static readonly IVFSprite ValidOffButton = new Sprite("button_story_setting_invalid_on");
    public static readonly IVFSprite InvalidOffButton = new Sprite("button_story_setting_invalid_off");
    
    
    /// <summary>
    /// Inside this class the name Sprite resolves to this nested type rather than
    /// UnityEngine.Sprite, which is how every field above gets the shared atlas.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }
}
