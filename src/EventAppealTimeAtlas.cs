/*
 * Declares the event's sprites by name in one atlas. It gives the base atlas class that atlas's
 * name and the local directory to load it from.
 */
using LANNEZO.Core;

public class EventAppealTimeAtlas : AbstractVFResourceAtlas {

	/// <summary>
	/// Declared before the sprite fields so it is already set when their initializers run. C# runs
	/// static initializers in textual order, and each Sprite passes this instance to its base.
	/// </summary>
	public static readonly IVFResourceAtlas ResourceAtlas = new EventAppealTimeAtlas();

	private const string AtlasName = "EventAppealTimeAtlas";
	public static readonly IVFSprite EventCoinShopButton = new Sprite("button_event_appealtime_shop");
	public static readonly IVFSprite EventTopCurrentMotedoScoreFrame = new Sprite("object_event_appealtime_motedo_score_base");
	public static readonly IVFSprite EventGapToGoalmotedoScoreFrame = new Sprite("object_event_appealtime_motedo_base");
	public static readonly IVFSprite EventStaminaCountBase = new Sprite("object_event_appealtime_stamina_other_base");
	public static readonly IVFSprite EventResultExcellentIcon = new Sprite("object_event_appealtime_result_great_success");
	public static readonly IVFSprite EventResultGoodIcon = new Sprite("object_event_appealtime_result_success");
	public static readonly IVFSprite EventGotMotedoScoreFrame = new Sprite("object_event_appealtime_motedo_score_get_base");
	public static readonly IVFSprite EventResultCurrentMotedoScoreFrame = new Sprite("object_event_appealtime_result_motedo_score_base");
	public static readonly IVFSprite EventRandomCommentBase = new Sprite("object_event_appealtime_comment_base_slice");
	public static readonly IVFSprite EventTapButton = new Sprite("button_event_appealtime_result_tap");
	public static readonly IVFSprite EventAppealTimeFeverIcon1 = new Sprite("object_event_appealtime_result_fever_01");
	public static readonly IVFSprite EventAppealTimeFeverIcon2 = new Sprite("object_event_appealtime_result_fever_02");
	public static readonly IVFSprite EventAppealTimeResultFever = new Sprite("object_event_appealtime_result_get_motedo_fever");

	protected override string Name {
		get { return AtlasName;}
	}

	protected override IVFLocalDirectory LocalDir {
		get { return ResourceDirectory.EventAppealTimeAtlas; }
	}

	/// <summary>
	/// Binds each sprite name to ResourceAtlas, so every field above belongs to this atlas.
	/// </summary>
	private class Sprite : VFSprite {
		public Sprite(string name) : base(ResourceAtlas,name) {}
	}
}
