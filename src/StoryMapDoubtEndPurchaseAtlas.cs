/*
 * Declares the sprites of one atlas. Each one goes through the nested Sprite class to
 * ResourceAtlas, which is built from the atlas name and its folder under the atlas directory. Name
 * and LocalDir hand the same name and directory to the base class.
 */
using LANNEZO.Core;

/// <summary>
/// ストーリーマップのエンド購入のアトラス
/// </summary>
public class StoryMapDoubtEndPurchaseAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "StoryMapDoubtEndPurchaseAtlas";

	/// <summary>
	/// The folder name is AtlasName without the Atlas suffix.
	/// </summary>
	private static readonly IVFLocalDirectory Directory = new VFResourceDirectory(VFResourceDirectory.Atlas, "StoryMapDoubtEndPurchase");

	/// <summary>
	/// Static field initializers run in textual order, so this field must stay above the sprites.
	/// </summary>
	static private readonly VFAtlas ResourceAtlas = new VFAtlas(AtlasName, Directory);

	/// <summary>
	/// Each string must match a sprite name inside the atlas; the field names drop the
	/// storymap_end_purchase_ prefix.
	/// </summary>
	public static readonly IVFSprite BgBadEnd = new Sprite("storymap_end_purchase_bg_bad_end");

	public static readonly IVFSprite BgEndSet = new Sprite("storymap_end_purchase_bg_end_set");

	public static readonly IVFSprite ButtonBadEnd = new Sprite("storymap_end_purchase_button_bad_end");

	public static readonly IVFSprite ButtonDameoEnd = new Sprite("storymap_end_purchase_button_dameo_end");

	public static readonly IVFSprite ButtonEndSet = new Sprite("storymap_end_purchase_button_end_set");

	public static readonly IVFSprite ButtonEndSetLink = new Sprite("storymap_end_purchase_button_end_set_link");

	public static readonly IVFSprite ButtonLoveEnd = new Sprite("storymap_end_purchase_button_love_end");

	public static readonly IVFSprite ButtonSecretEnd = new Sprite("storymap_end_purchase_button_secret_end");

	public static readonly IVFSprite ButtonTrueEnd = new Sprite("storymap_end_purchase_button_true_end");

	protected override string Name
	{
		get { return AtlasName; }
	}

	protected override IVFLocalDirectory LocalDir
	{
		get { return Directory; }
	}

	/// <summary>
	/// The class is private, so sprites of this atlas can only be declared inside this class.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) {}
	}
}
