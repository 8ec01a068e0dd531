using LANNEZO.Core;

/// <summary>
/// 実績詳細のアトラス
/// </summary>
public class AchievementDetailAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "AchievementDetailAtlas";

	/// <summary>
	/// Static field initializers run in textual order, so this field must stay above the sprites.
	/// </summary>
	static private readonly VFAtlas ResourceAtlas = new VFAtlas(AtlasName, ResourceDirectory.AchievementDetailAtlas);

	public static readonly IVFSprite CloseButton = new Sprite("achievement_detail_close_button");

	public static readonly IVFSprite Mask = new Sprite("achievement_detail_mask");

	protected override string Name
	{
		get { return AtlasName; }
	}

	protected override IVFLocalDirectory LocalDir
	{
		get { return ResourceDirectory.AchievementDetailAtlas; }
	}

	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) {}
	}
}
