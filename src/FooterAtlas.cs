/*
 * Declares the footer sprites of one atlas. Each sprite is bound to the static ResourceAtlas when
 * the class is statically initialized. Name and LocalDir report the same name and directory that
 * ResourceAtlas is built from, so the resource and its sprites point at one atlas.
 */
using LANNEZO.Core;

/// <summary>
/// フッターのアトラス
/// </summary>
public class FooterAtlas : AbstractVFResourceAtlas
{
	/// <summary>
	/// Shared by ResourceAtlas and Name, which keeps the two in step.
	/// </summary>
	private const string AtlasName = "FooterAtlas";

	/// <summary>
	/// Static field initializers run in textual order, so this field must stay above the sprites.
	/// </summary>
	static private readonly VFAtlas ResourceAtlas = new VFAtlas(AtlasName, ResourceDirectory.FooterAtlas);

	/// <summary>
	/// Each string must equal a sprite name inside the atlas.
	/// </summary>
	public static readonly IVFSprite AppealTimeButton = new Sprite("footer_appeal_time_button");

	public static readonly IVFSprite AppealTimeFeverButton = new Sprite("footer_appeal_time_fever_button");

	public static readonly IVFSprite Base = new Sprite("footer_base");

	public static readonly IVFSprite EndInfoButton = new Sprite("footer_end_info_button");

	public static readonly IVFSprite EvidenceButton = new Sprite("footer_evidence_button");

	public static readonly IVFSprite HelpButton = new Sprite("footer_help_button");

	public static readonly IVFSprite MobileMenuButton = new Sprite("footer_mobile_menu_button");

	public static readonly IVFSprite MypageButton = new Sprite("footer_mypage_button");

	public static readonly IVFSprite OtokoZukan = new Sprite("footer_otoko_zukan");

	public static readonly IVFSprite SettingsButton = new Sprite("footer_settings_button");

	public static readonly IVFSprite StoryMapButton = new Sprite("footer_story_map_button");

	protected override string Name
	{
		get { return AtlasName; }
	}

	protected override IVFLocalDirectory LocalDir
	{
		get { return ResourceDirectory.FooterAtlas; }
	}

	/// <summary>
	/// Every sprite goes through this class so that it binds to ResourceAtlas. Adding a sprite
	/// needs only its name.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) {}
	}
}
