/*
 * Declares the story settings atlas and the named sprites used by the story menu, settings,
 * history and popup screens.
 */
using LANNEZO.Core;

/// <summary>
/// Supplies the atlas name and local directory that the base class uses to locate the sprites.
/// </summary>
public class StorySettingsAtlas : AbstractVFResourceAtlas {
	private const string AtlasName = "StorySettingsAtlas";
	/// <summary>
	/// Declared before the sprite fields, so static initialisation, which runs in text order,
	/// creates it before any Sprite constructor passes it to the base.
	/// </summary>
	public static readonly IVFResourceAtlas ResourceAtlas = new StorySettingsAtlas();

	protected override string Name {
		get { 
			return AtlasName;
		}
	}

	protected override IVFLocalDirectory LocalDir {
		get { 
			return ResourceDirectory.StorySettingsAtlas;
		}
	}

	/// <summary>
	/// Ties each sprite name to this atlas, so the fields below need only the sprite name.
	/// </summary>
	private class Sprite : VFSprite {
		public Sprite (string name) : base(StorySettingsAtlas.ResourceAtlas, name) {}
	}

	/// <summary>
	/// Menu bar sprites: tiled background and the detail, fast-forward, auto, log and close
	/// buttons.
	/// </summary>
	public static readonly IVFSprite MenuBackground = new Sprite("bg_story_option_tile");
	public static readonly IVFSprite SettingsButton = new Sprite("button_story_option_detail");
	public static readonly IVFSprite FastForwardButton = new Sprite("button_story_setting_fastforward");
	public static readonly IVFSprite AutoForwardButton = new Sprite("button_story_option_auto");
	public static readonly IVFSprite HistoryButton = new Sprite("button_story_option_log");
	public static readonly IVFSprite MenuCloseButton = new Sprite("button_story_option_close");

	/// <summary>
	/// Settings panel background and the four on/off toggle states, each field bound to the sprite
	/// name given in its constructor.
	/// </summary>
	public static readonly IVFSprite DetailBackground = new Sprite("bg_story_setting");
	public static readonly IVFSprite ValidOnButton = new Sprite("button_story_setting_valid_on");
	public static readonly IVFSprite InvalidOnButton = new Sprite("button_story_setting_valid_off");
	public static readonly IVFSprite ValidOffButton = new Sprite("button_story_setting_invalid_on");
	public static readonly IVFSprite InvalidOffButton = new Sprite("button_story_setting_invalid_off");

	/// <summary>
	/// Story log background with its page arrows and restart button.
	/// </summary>
	public static readonly IVFSprite HistoryBackground = new Sprite("bg_story_log");
	public static readonly IVFSprite LeftArrowButton = new Sprite("button_story_log_left");
	public static readonly IVFSprite RightArrowButton = new Sprite("button_story_log_right");
	public static readonly IVFSprite HistoryRestartButton = new Sprite("button_story_log_restart");

	/// <summary>
	/// Auto-forward speed icons from slow to fast, plus the fast-forward icon.
	/// </summary>
	public static readonly IVFSprite AutoForwardSlowIcon = new Sprite("object_story_auto_01");
	public static readonly IVFSprite AutoForwardNormalIcon = new Sprite("object_story_auto_02");
	public static readonly IVFSprite AutoForwardFastIcon = new Sprite("object_story_auto_03");
	public static readonly IVFSprite FastForwardIcon = new Sprite("object_story_fastforward");

	/// <summary>
	/// Left and right knight charm sprites, named the same as those in PopUpAtlas.
	/// </summary>
	public static readonly IVFSprite ObjectPopupCharmKnigtLeft = new Sprite("object_popup_charm_knight_left");
	public static readonly IVFSprite ObjectPopupCharmKnigtRight = new Sprite("object_popup_charm_knight_right");
}
