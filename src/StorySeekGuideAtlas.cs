using LANNEZO.Core;

/// <summary>
/// 捜索の操作ガイドのアトラス
/// </summary>
public class StorySeekGuideAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "StorySeekGuideAtlas";

	private static readonly IVFLocalDirectory Directory = new VFResourceDirectory(VFResourceDirectory.Atlas, "StorySeekGuide");

	/// <summary>
	/// Static field initializers run in textual order, so this field must stay above the sprites.
	/// </summary>
	static private readonly VFAtlas ResourceAtlas = new VFAtlas(AtlasName, Directory);

	public static readonly IVFSprite Mask = new Sprite("storyseek_guide_mask");

	public static readonly IVFSprite Swipe = new Sprite("storyseek_guide_swipe");

	public static readonly IVFSprite Tap = new Sprite("storyseek_guide_tap");

	public static readonly IVFSprite Wipe = new Sprite("storyseek_guide_wipe");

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
