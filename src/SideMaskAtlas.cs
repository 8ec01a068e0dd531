/*
 * Declares the side-mask atlas and its single mask sprite, bound to one shared atlas instance.
 */
using LANNEZO.Core;

public class SideMaskAtlas : AbstractVFResourceAtlas
{
	const string AtlasName = "SideMaskAtlas";
	protected override string Name { get { return AtlasName; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.SideMaskAtlas; } }

	class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name)
		{
		}
	}

	/// <summary>
	/// Initialised before Mask because static field initialisers run in textual order.
	/// </summary>
	static readonly IVFResourceAtlas ResourceAtlas = new SideMaskAtlas();

	public static readonly IVFSprite Mask = new Sprite("object_mask_43");
}
