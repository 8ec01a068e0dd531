/*
 * Declares the sprite atlas for the story selection screen. Each public static field is a sprite
 * looked up by name in the atlas that ResourceAtlas holds. The two overrides give the base class
 * the atlas name and the local directory to load it from.
 */
using System;
using LANNEZO.Core;

public class StorySelectionAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "StorySelectionAtlas";

	/// <summary>
	/// This must stay above the sprite fields. Static initializers run in textual order, so any
	/// Sprite constructed before this line would receive a null atlas.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new StorySelectionAtlas ();

	public static readonly IVFSprite Background = new Sprite ("bg_examine");

	public static readonly IVFSprite PinkSelectButton = new Sprite ("button_examine_select");

	public static readonly IVFSprite SmallHiliteSelectIcon = new Sprite ("object_examine_selectflame_small");

	public static readonly IVFSprite LargeHiliteSelectIcon = new Sprite ("object_examine_selectflame_large");

	public static readonly IVFSprite WhoIsDoubtAnimeText = new Sprite("object_examine_text_heroin");

	public static readonly IVFSprite ChoicePanelBackground = new Sprite ("bg_doubt_choice");

	public static readonly IVFSprite ChoicePanelQuestionBackground = new Sprite ("bar_doubt_choice_slice");

	public static readonly IVFSprite ChoicePanelOKButton = new Sprite ("button_doubt_choice");
	public static readonly IVFSprite EventChoicePanelOKButton = new Sprite ("button_doubt_choice_event");


	public static readonly IVFSprite ChoicePanelBase = new Sprite ("object_doubt_choice_base_slice");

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
