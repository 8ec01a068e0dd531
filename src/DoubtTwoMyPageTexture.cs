using LANNEZO.Core;

/// <summary>
/// マイページ画面の画像ファイルを格納するクラスです。
/// </summary>
public static class DoubtTwoMyPageTexture
{
    /// <summary>
    /// 背景画像
    /// </summary>
    public static readonly IVFTexture Background = new DlTexture("d2_bg_mypage.png");

    /// <summary>
    /// メニューベース画像
    /// </summary>
    public static readonly IVFTexture MenuBase = new VFTexture("TransparencyBG.png");

    /// <summary>
    /// ヒロイン画像
    /// </summary>
    public static readonly IVFTexture HeroinePortion = new DlTexture("d2_object_mypage_pattern_heroine.png");

    /// <summary>
    /// 早期クリアポップアップ画像
    /// </summary>
    public static readonly IVFTexture EarlyClearPopup = new VFTexture("d2_object_mypage_popup_earlyclear.png", ResourceDirectory.DoubtTwoMypageTexture);

    /// <summary>
    /// 魅力度Lvアップ画像（通常）
    /// </summary>
    public static readonly IVFTexture ZukanLevelUpPopupBGNormal = new DlTexture("bg_otokozukanlevelup_popup_normal.png");

    /// <summary>
    /// 魅力度Lvアップ画像（特別）
    /// </summary>
    public static readonly IVFTexture ZukanLevelUpPopupBGSpecal = new DlTexture("bg_otokozukanlevelup_popup_special.png");

    /// <summary>
    /// タイトルロゴ画像
    /// </summary>
    public static readonly IVFTexture TitleLogo = new DlTexture("d2_object_mypage_logo.png");

    /// <summary>
    /// アピタイムボタン画像
    /// </summary>
    public static readonly IVFTexture AppealTime = new DlTexture("d2_button_mypage_appealtime.png");

    /// <summary>
    /// 男の魅力図鑑ボタン画像
    /// </summary>
    public static readonly IVFTexture OtokoZukan = new DlTexture("d2_button_mypage_otokozukan_small.png");

    /// <summary>
    /// ニュースボタン画像
    /// </summary>
    public static readonly IVFTexture News = new DlTexture("d2_button_mypage_news_small.png");

    /// <summary>
    /// ストーリーマップボタン画像
    /// </summary>
    public static readonly IVFTexture StoryMap = new DlTexture("d2_button_mypage_storymap_small.png");

    /// <summary>
    /// プレゼントボックスボタン画像
    /// </summary>
    public static readonly IVFTexture PresentBox = new DlTexture("d2_button_mypage_presentbox.png");

    /// <summary>
    /// ヘルプボタン画像
    /// </summary>
    public static readonly IVFTexture Help = new DlTexture("d2_button_mypage_help.png");

    /// <summary>
    /// スタートボタン画像
    /// </summary>
    public static readonly IVFTexture StartButton = new DlTexture("d2_button_mypage_start.png");

    /// <summary>
    /// イベントスタートボタン画像
    /// </summary>
    public static readonly IVFTexture EventStartButton = new DlTexture("d2_button_event_mypage_start.png");

    /// <summary>
    /// 注目吹き出し画像
    /// </summary>
    public static readonly IVFTexture Attention = new DlTexture("d2_object_mypage_attention.png");

    /// <summary>
    /// 注目吹き出しベース画像
    /// </summary>
    public static readonly IVFTexture AttentionBase = new DlTexture("d2_object_mypage_attention_base.png");

    /// <summary>
    /// フリックバナーガイド非選択画像
    /// </summary>
    public static readonly IVFTexture FlickBannerGuideOff = new DlTexture("d2_object_mypage_banner_guide_off.png");

    /// <summary>
    /// フリックバナーガイド選択画像
    /// </summary>
    public static readonly IVFTexture FlickBannerGuideOn = new DlTexture("d2_object_mypage_banner_guide_on.png");

    /// <summary>
    /// 疑わしい二人　チュートリアルマスク画像
    /// </summary>
    public static readonly IVFTexture DoubtTwoTutorialMask = new DlTexture("d2_mypage_tutorial_01.png");

    /// <summary>
    /// 疑わしい二人　チュートリアル枠画像
    /// </summary>
    public static readonly IVFTexture DoubtTwoTutorialFrame = new DlTexture("d2_mypage_tutorial_02.png");

    /// <summary>
    /// イベント順位ボーナスポップアップ画像
    /// </summary>
    public static readonly IVFTexture EventRankingBonusPopup = new DlTexture("object_event_ranking_bonus_popup_slice.png");

    /// <summary>
    /// イベント順位ボーナスポップアップアイテム画像
    /// </summary>
    public static readonly IVFTexture EventRankingBonusPopupItem = new DlTexture("object_event_ranking_bonus_popup_item.png");

    /// <summary>
    /// 審査開始ボタン画像
    /// </summary>
    public static readonly IVFTexture JudgeOpenButton = new DlTexture("d2_button_mypage_judge_open.png");

    /// <summary>
    /// 審査終了ボタン画像
    /// </summary>
    public static readonly IVFTexture JudgeCloseButton = new DlTexture("d2_button_mypage_judge_close.png");

    /// <summary>
    /// 集計中ボタン画像
    /// </summary>
    public static readonly IVFTexture JudgeCalculatingButton = new DlTexture("button_mypage_judge_counting.png");

    /// <summary>
    /// 審査順位ボーナスポップアップ画像
    /// </summary>
    public static readonly IVFTexture JudgeRankingBonusPopup = new DlTexture("object_judge_ranking_bonus_popup_slice.png");

    /// <summary>
    /// 審査順位ボーナスポップアップアイテム画像
    /// </summary>
    public static readonly IVFTexture JudgeRankingBonusPopupItem = new DlTexture("object_judge_ranking_bonus_popup_item.png");
}
