/*
 * Seven downloadable footer textures held in static read-only fields. Each DlTexture is built from
 * a fixed .png name once, when the class is first touched, and the same instance goes to every
 * caller.
 */
using LANNEZO.Core;

/// <summary>
/// イベントのフッターのテクスチャ
/// </summary>
public class EventFooterTexture
{
	public static readonly IVFTexture EventAppealTime = new DlTexture("event_footer_event_appeal_time.png");
	/// <summary>
	/// The fever image sits beside the plain appeal time image; nothing here chooses between the
	/// two.
	/// </summary>
	public static readonly IVFTexture EventAppealTimeFever = new DlTexture("event_footer_event_appeal_time_fever.png");
	public static readonly IVFTexture EventFooterBg = new DlTexture("event_footer_event_footer_bg.png");
	public static readonly IVFTexture EventMypage = new DlTexture("event_footer_event_mypage.png");
	public static readonly IVFTexture EventStoryMap = new DlTexture("event_footer_event_story_map.png");
	public static readonly IVFTexture OtokoZukan = new DlTexture("event_footer_otoko_zukan.png");
	public static readonly IVFTexture Ranking = new DlTexture("event_footer_ranking.png");
}
