/*
 * Declares the named sprites of the MyPage atlas as shared static fields, each bound to the single
 * MyPageAtlas instance through the nested Sprite class. Other UI code picks sprites from here by
 * field, such as LoginStamp for the stamp board and FreshIcon and BadgeBaseIcon for the menu
 * badges.
 */
using LANNEZO.Core;

public class MyPageAtlas : AbstractVFResourceAtlas
{
	/// <summary>
	/// Must stay declared above the sprite fields: static initializers run in text order, and each
	/// Sprite constructor passes ResourceAtlas to its base, which would still be null if it were
	/// declared later.
	/// </summary>
	public static readonly IVFResourceAtlas ResourceAtlas = new MyPageAtlas();

	private const string AtlasName = "MyPageAtlas";
	/// <summary>
	/// Supplies the atlas name and local directory to AbstractVFResourceAtlas.
	/// </summary>
	protected override string Name { get { return AtlasName; } }

	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.MyPageAtlas; } }


	public static readonly IVFSprite Logo = new Sprite("object_mypage_logo");
	public static readonly IVFSprite NewsButton = new Sprite("button_mypage_news");
	public static readonly IVFSprite StoryMapButton = new Sprite("button_mypage_storymap");
	public static readonly IVFSprite PresentBoxButton = new Sprite("button_mypage_presentbox");
	public static readonly IVFSprite HelpButton = new Sprite("button_mypage_help");
	public static readonly IVFSprite AppealTimeButton = new Sprite("button_mypage_appealtime");
    public static readonly IVFSprite StartButton = new Sprite("button_mypage_start");
	public static readonly IVFSprite FreshIcon = new Sprite("object_mypage_attention");
	public static readonly IVFSprite BadgeBaseIcon = new Sprite("object_mypage_attention_base");
	public static readonly IVFSprite AppealTimeFeverIcon1 = new Sprite("object_appealtime_result_fever_01");
	public static readonly IVFSprite AppealTimeFeverIcon2 = new Sprite("object_appealtime_result_fever_02");
	public static readonly IVFSprite NoticeBar = new Sprite ("bg_notice_slice");

	//バナーガイド
	public static readonly IVFSprite BannerGuideWhite = new Sprite("object_mypage_banner_guide_white");
	public static readonly IVFSprite BannerGuideGray = new Sprite("object_mypage_banner_guide_gray");

	//マイページの小ポップアップ
	public static readonly IVFSprite MyPageSmallPopupBackground = new Sprite("bg_mypage_popup_check");
	public static readonly IVFSprite CheckASAPButton = new Sprite("button_mypage_popup_check");

    //ログインスタンプ
    public static readonly IVFSprite LoginStamp = new Sprite("object_loginbonus_get_icon");

    //イベント用
    public static readonly IVFSprite EventStartButton = new Sprite ("button_event_mypage_start");
    public static readonly IVFSprite EventLinkButton = new Sprite("button_mypage_link_event_000");

    /// <summary>
    /// Private, so every sprite created through it belongs to this atlas, and callers only see
    /// IVFSprite.
    /// </summary>
    private class Sprite : VFSprite
	{
		public Sprite(string name)
		: base(ResourceAtlas, name)
		{
		}
	}
}
