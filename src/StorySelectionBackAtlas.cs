/*
 * Declares a one-sprite atlas holding the room backdrop for the choice screen, built like
 * StorySelectionAtlas and loaded from the same local directory.
 */
using System;
using LANNEZO.Core;

public class StorySelectionBackAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "StorySelectionBackAtlas";
	
	private static readonly IVFResourceAtlas ResourceAtlas = new StorySelectionBackAtlas ();

	public static readonly IVFSprite ChoiceBustUpBackground = new Sprite ("shizuo_room");

	private class Sprite : VFSprite
	{
		public Sprite (string name) : base (ResourceAtlas, name)
		{
		}
	}
	
	protected override String Name {
		get {
			return AtlasName;
		}
	}
	
	protected override IVFLocalDirectory LocalDir {
		get {
			return ResourceDirectory.StorySelectionAtlas;
		}
	}
}
