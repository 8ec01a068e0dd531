/*
 * Declares the story SNS sprite atlas and publishes each of its sprites as a shared static handle.
 * Every handle is built through the nested Sprite class, which binds the given sprite name to the
 * single atlas instance. The two overrides report the atlas name and its local resource directory.
 */
using LANNEZO.Core;

public class StorySnsAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "StorySnsAtlas";

	/// <summary>
	/// Static field initializers run in textual order, so this instance must stay above the sprite
	/// fields; placed below them, every Sprite constructor would receive null.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new StorySnsAtlas();
	public static readonly IVFSprite Background                  = new Sprite("bg_storysns_slice");
	public static readonly IVFSprite PostBackground                  = new Sprite("bg_storysns_post_slice");
	public static readonly IVFSprite FrinendBackground       = new Sprite("bg_storysns_friendlist_slice");
	public static readonly IVFSprite FrinendListBase         = new Sprite("object_storysns_friendlist_base_slice");
	public static readonly IVFSprite WallBackground          = new Sprite("bg_storysns_timeline_top_slice");
	public static readonly IVFSprite WallButtonBackGround = new Sprite("object_storysns_timeline_border_slice");

	public static readonly IVFSprite HeaderBackground           = new Sprite("bar_storysns_header_slice");
	public static readonly IVFSprite HeaderButtonFriend = new Sprite("button_storysns_friendlist");
	public static readonly IVFSprite HeaderButtonBack       = new Sprite("button_storysns_back");
	public static readonly IVFSprite HeaderButtonHome       = new Sprite("button_storysns_home");

	public static readonly IVFSprite ProfileItemHeaderBackground       = new Sprite("object_storysns_profile_slice");
	public static readonly IVFSprite ButtonClose = new Sprite("button_storysns_close");
	public static readonly IVFSprite ProfileItemBodyBackground              = new Sprite("object_storysns_profile_item_body");

	protected override string Name
	{
		get { return AtlasName; }
	}

	protected override IVFLocalDirectory LocalDir
	{
		get { return ResourceDirectory.StorySnsAtlas; }
	}

	/// <summary>
	/// Supplies the shared atlas so each declaration only has to name its sprite.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name)
			: base(ResourceAtlas, name)
		{
		}
	}
}
