using LANNEZO.Core;

/// <summary>
/// ショップテクスチャクラス
/// </summary>
public static class ShopTexture {

    /// <summary>
    /// 背景
    /// </summary>
    public static readonly IVFTexture Background = new VFTexture("bg_shop_select.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    /// コインパックの背景
    /// </summary>
    public static readonly IVFTexture ShopBackground = new VFTexture("bg_shop_window.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    /// 1個しかないときの背景
    /// </summary>
    public static readonly IVFTexture ScrollShortBackground = new VFTexture("bg_shop_window_scroll_short.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    /// 値段設定時に出てくるドウティーナ
    /// </summary>
    public static readonly IVFTexture Doutyna = new VFTexture("object_shop_bargain_doubtyna.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    /// コイン個数選択時コインタブ
    /// </summary>
    public static readonly IVFTexture PossessionBackground = new VFTexture("bg_breakdown_coin.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    /// 物語交換所背景
    /// </summary>
    public static readonly IVFTexture ShopDrumScrollBackground = new VFTexture("bg_storyshop_choice.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    /// 宣伝用座布団背景
    /// </summary>
    public static readonly IVFTexture PromotionPopupBackground = new VFTexture("bg_promotion_popup.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    /// 所持内訳キャプション
    /// </summary>
    public static readonly IVFTexture PossessionCoinCaption = new VFTexture("object_shop_select_possession_coin_caption.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    /// フォローボタン
    /// </summary>
    public static readonly IVFTexture TwitterFollow = new VFTexture("button_bargain_follow.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    /// 公式Movie見終わっている判定
    /// </summary>
    public static readonly IVFTexture MovieComplete = new VFTexture("object_storyshop_complete_for_movie_70px.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    ///　全話選択用ボタン
    /// </summary>
    public static readonly IVFTexture ButtonStorySelect = new VFTexture("button_story_selectstory.png", ResourceDirectory.ShopTexture, null);
    /// <summary>
    /// 初心者：設定を変更しよう
    /// </summary>
    public static readonly IVFTexture BegginerSetAttention = new DlTexture("object_beginner_set_balloon.png");
}
