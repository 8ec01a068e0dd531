/*
 * Defines the sprite atlas for the story-mode talk screen and exposes each sprite on it (header,
 * footer, talk-list background, back, close and send buttons, the two speech balloons, unread
 * badge, list base, text box and date) as a static handle. Each handle is a nested Sprite that
 * binds a sprite name to the shared ResourceAtlas instance. C# runs static field initializers in
 * textual order, so ResourceAtlas must stay declared above the sprite fields. If it were moved
 * below them, every Sprite would be constructed while ResourceAtlas is still null.
 */
using LANNEZO.Core;

/// <summary>
/// ストーリーモードのトーク画面で利用するアトラス
/// </summary>
public class StoryChatAtlas : AbstractVFResourceAtlas {

    /// <summary>アトラス名</summary>
    private const string AtlasName = "StoryChatAtlas";

    /// <summary>アトラス.</summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StoryChatAtlas();
    /// <summary>
    /// ヘッダー
    /// </summary>
    public static readonly IVFSprite Header = new Sprite(
        "bar_storychat_header_slice"
    );
    /// <summary>
    /// フッター
    /// </summary>
    public static readonly IVFSprite Footer = new Sprite(
        "bg_storychat_footer"
    );
    /// <summary>
    /// 背景
    /// </summary>
    public static readonly IVFSprite BackgroundTalkList = new Sprite(
        "bg_storychat_talklist_slice"
    );
    /// <summary>
    /// バックボタン
    /// </summary>
    public static readonly IVFSprite BackButton = new Sprite(
        "button_storychat_back"
    );
    /// <summary>
    /// 閉じるボタン
    /// </summary>
    public static readonly IVFSprite CloseButton = new Sprite(
        "button_storychat_close"
    );
    /// <summary>
    /// 送信ボタン
    /// </summary>
    public static readonly IVFSprite SubmitButton = new Sprite(
        "button_storychat_send"
    );
    /// <summary>
    /// チャットのフキダシ（自分）
    /// </summary>
    public static readonly IVFSprite Mine = new Sprite(
        "object_storychat_balloon_mine_slice"
    );
    /// <summary>
    /// チャットのふきだし（相手）
    /// </summary>
    public static readonly IVFSprite Others = new Sprite(
        "object_storychat_balloon_other_slice"
    );
    /// <summary>
    /// 未読のバッジ
    /// </summary>
    public static readonly IVFSprite UnreadBadge = new Sprite(
        "object_storychat_badge"
    );
    /// <summary>
    /// リスト
    /// </summary>
    public static readonly IVFSprite List = new Sprite(
        "object_storychat_talklist_base_slice"
    );
    /// <summary>
    /// テキストボックス
    /// </summary>
    public static readonly IVFSprite TextArea = new Sprite(
        "object_storychat_text_box"
    );
    /// <summary>
    /// 日付
    /// </summary>
    public static readonly IVFSprite TalkDate = new Sprite("talkDate");

    /// <summary>テクスチャのアトラスにおける名前を返す.</summary>
    protected override string Name {
        // Returns the constant AtlasName, so the atlas name comes from one place instead of being
        // repeated elsewhere in this class.
        get { return AtlasName; }
    }

    /// <summary>テクスチャのアトラスが格納されているディレクトリを返す.</summary>
    /// <value>テクスチャのアトラスが格納されているディレクトリ</value>
    protected override IVFLocalDirectory LocalDir {
        // Points the base class at ResourceDirectory.StoryChatAtlas, where the atlas for this
        // screen is loaded from.
        get { return ResourceDirectory.StoryChatAtlas; }
    }

    /// <summary>テクスチャのアトラス上の画像を扱うためのクラス.</summary>
    private class Sprite : VFSprite {

        /// <summary>インスタンスを生成する.</summary>
        /// <param name="name">テクスチャのアトラス上の画像の名前</param>
        public Sprite(string name)
            : base(ResourceAtlas, name) { }
    }
}
