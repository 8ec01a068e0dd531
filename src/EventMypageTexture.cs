/*
 * Nine downloadable textures for the event my page, held in static read-only fields. Each is built
 * once from a fixed .png name when the class is first used, and every caller shares that instance.
 */
using LANNEZO.Core;

/// <summary>
/// イベントマイページのテクスチャ
/// </summary>
public class EventMypageTexture
{
	public static readonly IVFTexture AppealTime = new DlTexture("event_mypage_appeal_time.png");
	public static readonly IVFTexture Background = new DlTexture("event_mypage_background.png");
	public static readonly IVFTexture EventInfo = new DlTexture("event_mypage_event_info.png");
	/// <summary>
	/// The flick banner guide comes as an Off and On pair, with each state kept as its own file and
	/// field.
	/// </summary>
	public static readonly IVFTexture FlickBannerGuideOff = new DlTexture("event_mypage_flick_banner_guide_off.png");
	public static readonly IVFTexture FlickBannerGuideOn = new DlTexture("event_mypage_flick_banner_guide_on.png");
	public static readonly IVFTexture OtokoZukan = new DlTexture("event_mypage_otoko_zukan.png");
	public static readonly IVFTexture Ranking = new DlTexture("event_mypage_ranking.png");
	public static readonly IVFTexture StartButton = new DlTexture("event_mypage_start_button.png");
	public static readonly IVFTexture StoryMap = new DlTexture("event_mypage_story_map.png");
}
