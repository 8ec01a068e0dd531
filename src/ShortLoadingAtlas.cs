/*
 * Declares the short-loading sprite atlas and its three sprites, all bound to one shared atlas
 * instance.
 */
using UnityEngine;

using LANNEZO.Core;

public class ShortLoadingAtlas : AbstractVFResourceAtlas
{
	const string AtlasName = "ShortLoading";

	protected override string Name { get { return AtlasName; } }
	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.ShortLoadingAtlas; } }

	class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name)
		{
		}
	}

	/// <summary>
	/// This is declared before the sprite fields because static initialisers run in textual order,
	/// so it is set before each Sprite passes it to its base.
	/// </summary>
	static readonly IVFResourceAtlas ResourceAtlas = new ShortLoadingAtlas();

	public static readonly IVFSprite Mask = new Sprite("bg_short_loading_slice");
	public static readonly IVFSprite Icon = new Sprite("object_short_loading_knight");
	public static readonly IVFSprite Text = new Sprite("object_short_loading_text");
}
