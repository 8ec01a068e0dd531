using LANNEZO.Core;

/// <summary>
/// ストーリーマップのエンド説明のアトラス
/// </summary>
public class StoryMapDoubtEndExplainAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "StoryMapDoubtEndExplainAtlas";

	private static readonly IVFLocalDirectory Directory = new VFResourceDirectory(VFResourceDirectory.Atlas, "StoryMapDoubtEndExplain");

	/// <summary>
	/// Static field initializers run in textual order, so this field must stay above the sprites.
	/// </summary>
	static private readonly VFAtlas ResourceAtlas = new VFAtlas(AtlasName, Directory);

	public static readonly IVFSprite Background = new Sprite("storymap_end_explain_background");

	public static readonly IVFSprite CloseButton = new Sprite("storymap_end_explain_close_button");

	public static readonly IVFSprite Mask = new Sprite("storymap_end_explain_mask");

	protected override string Name
	{
		get { return AtlasName; }
	}

	protected override IVFLocalDirectory LocalDir
	{
		get { return Directory; }
	}

	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) {}
	}
}
