/*
 * Holds the images for an event storymap detail screen as static handles, each built from a fixed
 * image file name. Screen builders read these fields rather than making their own textures. The
 * popup for an unacquired file, for instance, takes its background from
 * UngainOtokofilePopupBackground. The S, A, B and C rank frames and the question-mark button are
 * separate fields, so code that uses them must pick one itself.
 */
using LANNEZO.Core;

/// <summary>
/// Each field is static readonly, so its DlTexture is built once, when the type is first set up.
/// Every caller then gets that same instance. No field can be reassigned, so changing an image
/// means editing its file name here.
/// </summary>
public class EventStorymapDetailTexture
{
	//ストーリー既読
	public static readonly IVFTexture StoryReadBackground = new DlTexture ("bg_event_storymap_detail_story_read.png");

	// エンドステータスボタン
	public static readonly IVFTexture GoEndStatusButton = new DlTexture ("button_event_storymap_detail_go_end_status.png");

	//ハートランク囲みS
	public static readonly IVFTexture RankHeartSButton = new DlTexture ("button_event_storymap_detail_icon_rank_s.png");

	//ハートランク囲みA
	public static readonly IVFTexture RankHeartAButton = new DlTexture ("button_event_storymap_detail_icon_rank_a.png");

	//ハートランク囲みB
	public static readonly IVFTexture RankHeartBButton = new DlTexture ("button_event_storymap_detail_icon_rank_b.png");

	//ハートランク囲みC
	public static readonly IVFTexture RankHeartCButton = new DlTexture ("button_event_storymap_detail_icon_rank_c.png");
	
	//「？」が書かれたボタン
	public static readonly IVFTexture RankHeartQuestionButton = new DlTexture ("button_event_storymap_detail_question.png");

	//ストーリーを見るボタン
	public static readonly IVFTexture StoryReadButton = new DlTexture ("button_event_storymap_detail_story_read.png");
	
	//オールクリア報酬
	public static readonly IVFTexture AllClearRewardCaption = new DlTexture ("object_event_storymap_detail_caption_all_clear_reward.png");

	//最速クリア報酬
	public static readonly IVFTexture EarlyClearRewardCaption = new DlTexture ("object_event_storymap_detail_caption_early_clear_reward.png");

	//永久ユニットファイル獲得
	public static readonly IVFTexture GetOtokoFileCaption = new DlTexture ("d2_object_event_storymap_detail_caption_get_otokofile.png");

	//ランキングスコア報酬
	public static readonly IVFTexture RankRewardCaption = new DlTexture ("object_event_storymap_detail_caption_rank_reward.png");

	//最速クリア囲み
	public static readonly IVFTexture EarlyClearBackground = new DlTexture ("object_event_storymap_detail_early_clear.png");
	
	//ストーリーアイコン
	public static readonly IVFTexture StoryIcon = new DlTexture ("object_event_storymap_detail_icon_story.png");
	
	//ボイスアイコン
	public static readonly IVFTexture VoiceIcon = new DlTexture ("object_event_storymap_detail_icon_voice.png");
	
	//ランキングスコア報酬
	public static readonly IVFTexture RankCaption = new DlTexture ("object_event_storymap_detail_text_rank.png");
	
	//タップアイコン追加
	public static readonly IVFTexture TapIconCaption = new DlTexture ("object_event_storymap_detail_text_tap_icon.png");
	
	//ランキング報酬及びユニットプレゼント囲み
	public static readonly IVFTexture EventRankingBackground = new DlTexture("object_event_storymap_ranking.png");

	//獲得できなかった永久ユニットファイル画像背景
	public static readonly IVFTexture UngainOtokofilePopupBackground = new DlTexture("d2_bg_ungain_otokofile_popup.png");
}
