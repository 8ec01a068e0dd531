/*
 * Declares the event my page sprite atlas as a single private instance. Its sprites are exposed as
 * static fields, each looked up by name from that instance. The base class finds the atlas files
 * through Name and LocalDir.
 */
using LANNEZO.Core;

public class EventMypageAtlas : AbstractVFResourceAtlas
{
	private class Sprite : VFSprite
	{
		public Sprite(string name)
			: base(ResourceAtlas, name)
		{
		}
	}

	private const string AtlasName = "EventMypageAtlas";

	/// <summary>
	/// This field is declared before the sprite fields because static initializers run in textual
	/// order, and each sprite lookup needs this instance to exist already.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new EventMypageAtlas();

	public static readonly IVFSprite Ranking = ResourceAtlas.GetSprite("button_event_mypage_ranking");

	public static readonly IVFSprite NormalMypage = ResourceAtlas.GetSprite("button_event_mypage_link_normal_000");

	public static readonly IVFSprite Attention = ResourceAtlas.GetSprite("object_event_mypage_attention");

	public static readonly IVFSprite FlickIconGold = ResourceAtlas.GetSprite("object_event_mypage_banner_guide_gold");

	public static readonly IVFSprite FlickIconGray = ResourceAtlas.GetSprite("object_event_mypage_banner_guide_gray");

	public static readonly IVFSprite Badge = ResourceAtlas.GetSprite("object_mypage_attention_base");

	public static readonly IVFSprite FeverIcon1 = ResourceAtlas.GetSprite("object_appealtime_result_fever_01");

	public static readonly IVFSprite FeverIcon2 = ResourceAtlas.GetSprite("object_appealtime_result_fever_02");

	/// <summary>
	/// The constructor is private, so ResourceAtlas is the only instance.
	/// </summary>
	private EventMypageAtlas()
	{
	}

	protected override string Name
	{
		get
		{
			// Returns the same text as the AtlasName constant.
			return "EventMypageAtlas";
		}
	}

	protected override IVFLocalDirectory LocalDir
	{
		get
		{
			return ResourceDirectory.EventMypageAtlas;
		}
	}
}
