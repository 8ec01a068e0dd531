/*
 * Declares the save-slot sprite atlas and the sprites it holds, each bound to one shared atlas
 * instance.
 */
using LANNEZO.Core;

public class SaveSlotAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "SaveSlotAtlas";

	/// <summary>
	/// Static fields initialize in text order, so this is set before the Sprite constructors below
	/// receive it.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new SaveSlotAtlas();

	public static readonly IVFSprite BackgroundCharm = new Sprite("object_popup_charm_queen");
	public static readonly IVFSprite StartButton = new Sprite("button_saveslot_start");
	public static readonly IVFSprite StoryMapButton = new Sprite("button_saveslot_storymap");

	public static readonly IVFSprite MaskBackground = new Sprite("bg_common_mask_slice");

	protected override string Name { get { return AtlasName; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.SaveSlotAtlas; } }

	class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) { }
	}
}
