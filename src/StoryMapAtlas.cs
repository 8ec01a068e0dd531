/*
 * Declares the sprites used by the story map scene. Each public static field is a sprite looked up
 * by name in one shared atlas instance, whose Name property gives the atlas resource path. The
 * nested Sprite class fixes the atlas argument, so each field only needs to pass a sprite name.
 */
using LANNEZO.Core;
/// <summary>
/// @file StoryMapAtlas.cs
/// @brief ストーリーMAPシーンで使用するAtlas定義用ファイル
/// @date 2013/09/18
/// @verson 1.0
/// </summary>
public class StoryMapAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Resource path of the atlas, returned by the Name override; every sprite below resolves
    /// against this one path.
    /// </summary>
    private const string AtlasName = "StoryMap/StoryMapAtlas";

    /// <summary>
    /// C# runs static field initializers in textual order, so this field must stay above every
    /// Sprite field. If it were moved below them, each Sprite would be constructed while
    /// ResourceAtlas is still null.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StoryMapAtlas();
    protected override string Name
    {
        // A constant path, so every instance of this class reports the same atlas.
        get { return AtlasName; }
    }

    private class Sprite : VFSprite
    {
        /// <summary>
        /// Passes the shared ResourceAtlas to the base class, so callers cannot build a sprite
        /// bound to another atlas through this type.
        /// </summary>
        public Sprite( string name ) : base( ResourceAtlas, name ) { }
    }

    /// <summary>
	/// ヒロインタブの背景画像
	/// </summary>
    public static readonly IVFSprite TabBackground = new Sprite("bg_storymap_banner_back");
    /// <summary>
    /// 疑惑の部分非選択画像
    /// </summary>
    public static readonly IVFSprite TabDoubtOff = new Sprite("button_storymap_tab_doubt_off");
    /// <summary>
    /// 疑惑の部分選択画像
    /// </summary>
    public static readonly IVFSprite TabDoubtOn = new Sprite("button_storymap_tab_doubt_on");
    /// <summary>
    /// 愛の部分非選択画像
    /// </summary>
    public static readonly IVFSprite TabLoveOff = new Sprite("button_storymap_tab_love_off");
    /// <summary>
    /// 愛の部分選択画像
    /// </summary>
    public static readonly IVFSprite TabLoveOn = new Sprite("button_storymap_tab_love_on");
    /// <summary>
    /// メモリアルイベント非選択画像
    /// </summary>
    public static readonly IVFSprite TabEventOff = new Sprite("button_storymap_tab_event_off");
    /// <summary>
    /// メモリアルイベント選択画像
    /// </summary>
    public static readonly IVFSprite TabEventOn = new Sprite("button_storymap_tab_event_on");
    /// <summary>
    /// おすすめ非選択画像
    /// </summary>
    public static readonly IVFSprite TabPopularOff = new Sprite("button_storymap_tab_appli_off");
    /// <summary>
    /// The selected counterpart of TabPopularOff. Like it, it uses the "appli" sprite name rather
    /// than "popular".
    /// </summary>
    public static readonly IVFSprite TabPopularOn = new Sprite("button_storymap_tab_appli_on");
    /// <summary>
    /// 疑惑の部分非選択画像
    /// </summary>
    public static readonly IVFSprite Tab3DoubtOff = new Sprite("button_storymap_3tab_doubt_off");
    /// <summary>
    /// 疑惑の部分選択画像
    /// </summary>
    public static readonly IVFSprite Tab3DoubtOn = new Sprite("button_storymap_3tab_doubt_on");
    /// <summary>
    /// 愛の部分非選択画像
    /// </summary>
    public static readonly IVFSprite Tab3LoveOff = new Sprite("button_storymap_3tab_love_off");
    /// <summary>
    /// 愛の部分選択画像
    /// </summary>
    public static readonly IVFSprite Tab3LoveOn = new Sprite("button_storymap_3tab_love_on");
    /// <summary>
    /// メモリアルイベント非選択画像
    /// </summary>
    public static readonly IVFSprite Tab3EventOff = new Sprite("button_storymap_3tab_event_off");
    /// <summary>
    /// メモリアルイベント選択画像
    /// </summary>
    public static readonly IVFSprite Tab3EventOn = new Sprite("button_storymap_3tab_event_on");


    /// <summary>
    /// 「愛の部分とは？」ボタン
    /// </summary>
    public static readonly IVFSprite WhatsLovePartButton = new Sprite("button_storymap_whats_lovepart");
    /// <summary>
    /// 新着アイコン
    /// </summary>
    public static readonly IVFSprite NewIcon = new Sprite("icon_storymap_new");
    /// <summary>
    /// 戻るボタン
    /// </summary>
    public static readonly IVFSprite BackButton = new Sprite("button_storymap_back");
    /// <summary>
    /// こいつの本性ボタン
    /// </summary>
    public static readonly IVFSprite HisTrueFaceButton = new Sprite("button_storymap_his_true_face");

    /// <summary>
    /// Like every field here, it only binds a sprite name to the shared atlas. Click behaviour is
    /// attached by whatever builder uses it.
    /// </summary>
    public static readonly IVFSprite GoChapterButton = new Sprite("button_storymap_go_chapter");

    /// <summary>
    /// Same pattern as GoChapterButton, with its own sprite name.
    /// </summary>
    public static readonly IVFSprite GoAlbumButton = new Sprite("button_storymap_go_album");
    /// <summary>
    /// おさらいボタン
    /// </summary>
    public static readonly IVFSprite GoSummaryButton = new Sprite("button_storymap_go_summary");
    /// <summary>
    /// 画面下部チャプター一覧の背景画像
    /// </summary>
    public static readonly IVFSprite EpisodeScrollBackground = new Sprite("object_storymap_horizontal_scroll_belt");
    /// <summary>
    /// 画面下部チャプター一覧のカーソル画像
    /// </summary>
    public static readonly IVFSprite EpisodeScrollCenterItemCursor = new Sprite("object_storymap_scroll_item_frame");
    /// <summary>
    /// The two backgrounds below come from the same atlas as the tab and button sprites, so loading
    /// this atlas makes them available too.
    /// </summary>
    public static readonly IVFSprite AlbumBackground = new Sprite("bg_storymap_album");
    public static readonly IVFSprite CharDetailBackground = new Sprite("bg_storymap_chara_detail_popup");
}
