/*
 * Defines the shop's sprite atlas and its named sprite handles. ShopAtlas subclasses
 * AbstractVFResourceAtlas and supplies the atlas name and local directory through two overrides. A
 * single shared instance is kept in ResourceAtlas. Each public static field is a nested Sprite
 * that binds a sprite name to that instance, so callers reach shop images as ShopAtlas members
 * such as the tab, button and mask sprites.
 */
using LANNEZO.Core;

/// <summary>
/// Other code uses only the static sprite fields; the instance exists to answer Name and LocalDir
/// for the base class.
/// </summary>
public class ShopAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// The atlas name returned by the Name override.
    /// </summary>
    private const string AtlasName = "ShopAtlas";

    /// <summary>
    /// C# runs static field initializers in textual order, so this instance exists before the
    /// Sprite fields below are built. Those fields pass ResourceAtlas to their base constructor,
    /// and moving this line below them would hand them null.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new ShopAtlas();

    /// <summary>
    /// Returns the AtlasName constant, so the atlas name is defined in exactly one place.
    /// </summary>
    protected override string Name
    {
        get { return ShopAtlas.AtlasName; }
    }

    /// <summary>
    /// The directory comes from ResourceDirectory.ShopAtlas.
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.ShopAtlas; }
    }

    #region Sprite

    /// <summary>タブ背景</summary>
    public static readonly IVFSprite ShopBackgroundTabPlate = new Sprite("bg_shop_tab");

    /// <summary>4タブ背景</summary>
    public static readonly IVFSprite ShopBackground4TabPlate = new Sprite("bg_shop_4tab");

    /// <summary>ストーリーマスク下</summary>
    public static readonly IVFSprite MaskStoryBottom = new Sprite("mask_story_bottom");

    /// <summary>ストーリーマスク完了</summary>
    public static readonly IVFSprite MaskStoryComplete = new Sprite("object_storyshop_complete");

    /// <summary>おしるしオブジェクト</summary>
    public static readonly IVFSprite ObjectPopupCharmKnigtRight = new Sprite("object_popup_charm_knight_right");

    /// <summary>枠</summary>
    public static readonly IVFSprite Frame = new Sprite("object_item_base_slice");

    #endregion

    #region Button

    /// <summary>通行証タブオフ</summary>
    public static readonly IVFSprite TabTicketOff = new Sprite("button_tab_ticket_off");

    /// <summary>黄金コインタブオフ</summary>
    public static readonly IVFSprite TabCoinShopOff = new Sprite("button_tab_coin_off");

    /// <summary>英知（のかけら）タブオフ</summary>
    public static readonly IVFSprite TabMotedoShopOff = new Sprite("button_tab_motedo_off");

    /// <summary>思い出タブオフ</summary>
    public static readonly IVFSprite TabStoryShopOff = new Sprite("button_tab_story_off");

    /// <summary>取引タブオフ</summary>
    public static readonly IVFSprite TabBargainOff = new Sprite("button_tab_bargain_off");

    /// <summary>通行証タブオン</summary>
    public static readonly IVFSprite TabTicketOn = new Sprite("button_tab_ticket_on");

    /// <summary>黄金コインタブオン</summary>
    public static readonly IVFSprite TabCoinShopOn = new Sprite("button_tab_coin_on");

    /// <summary>英知（のかけら）タブオン</summary>
    public static readonly IVFSprite TabMotedoShopOn = new Sprite("button_tab_motedo_on");

    /// <summary>思い出タブオン</summary>
    public static readonly IVFSprite TabStoryShopOn = new Sprite("button_tab_story_on");

    /// <summary>取引タブオン</summary>
    public static readonly IVFSprite TabBargainOn = new Sprite("button_tab_bargain_on");

    /// <summary>4つ通行証タブオフ</summary>
    public static readonly IVFSprite Tab4TicketOff = new Sprite("button_4tab_ticket_off");

    /// <summary>4つ黄金コインタブオフ</summary>
    public static readonly IVFSprite Tab4CoinShopOff = new Sprite("button_4tab_coin_off");

    /// <summary>4つ英知（のかけら）タブオフ</summary>
    public static readonly IVFSprite Tab4MotedoShopOff = new Sprite("button_4tab_motedo_off");

    /// <summary>4つ思い出タブオフ</summary>
    public static readonly IVFSprite Tab4StoryShopOff = new Sprite("button_4tab_story_off");

    /// <summary>4つ通行証タブオン</summary>
    public static readonly IVFSprite Tab4TicketOn = new Sprite("button_4tab_ticket_on");

    /// <summary>4つ黄金コインタブオン</summary>
    public static readonly IVFSprite Tab4CoinShopOn = new Sprite("button_4tab_coin_on");

    /// <summary>4つ英知（のかけら）タブオン</summary>
    public static readonly IVFSprite Tab4MotedoShopOn = new Sprite("button_4tab_motedo_on");

    /// <summary>4つ思い出タブオン</summary>
    public static readonly IVFSprite Tab4StoryShopOn = new Sprite("button_4tab_story_on");

    /// <summary> 円価格タグ</summary>
    public static readonly IVFSprite PriceTagYen = new Sprite("object_pricetag_yen");

    /// <summary>コイン価格タグ</summary>
    public static readonly IVFSprite PriceTagCoin = new Sprite("object_pricetag_coin");

    /// <summary>交換ボタン</summary>
    public static readonly IVFSprite Change = new Sprite("button_item_exchange");

    /// <summary>購入ボタン</summary>
    public static readonly IVFSprite Buy = new Sprite("button_item_purchase");

    /// <summary>通行証購入ボタン</summary>
    public static readonly IVFSprite ButtonTicketPurchase = new Sprite("button_ticket_purchase");

    /// <summary>黄金コイン購入ボタン</summary>
    public static readonly IVFSprite ButtonCoinPurchase = new Sprite("button_coin_purchase");

    /// <summary>英知交換ボタン</summary>
    public static readonly IVFSprite ButtonMotedoExchange = new Sprite("button_motedo_exchange");

    /// <summary>思い出交換ボタン</summary>
    public static readonly IVFSprite ButtonStoryExchange = new Sprite("button_story_exchange");

    /// <summary>取引きボタン</summary>
    public static readonly IVFSprite ButtonBargainCorner = new Sprite("button_bargain_corner");

    /// <summary> 取引きボタンコメント </summary>
    public static readonly IVFSprite BargainCornerComment = new Sprite("object_shop_bargain_button_comment");

    /// <summary>取引に関する注意</summary>
    public static readonly IVFSprite BargainCornerAttention = new Sprite("button_bargain_attention");

    /// <summary>内訳コイン</summary>
    public static readonly IVFSprite ButtonBreakdownItemCoin = new Sprite("buton_breakdown_item_coin");

    /// <summary>16歳未満ボタン</summary>
    public static readonly IVFSprite ButtonAgeUnder16 = new Sprite("button_age_under16");

    /// <summary>16歳以上19歳以下ボタン</summary>
    public static readonly IVFSprite ButtonAgeBetween16_19 = new Sprite("button_age_between16_19");

    /// <summary>20歳ボタン</summary>
    public static readonly IVFSprite ButtonAgeOver20 = new Sprite("button_age_over20");

    /// <summary>閲覧承諾済みボタン</summary>
    public static readonly IVFSprite ButtonAgeAgreement = new Sprite("button_age_agreement");

    /// <summary>ストーリーセレクトボタン</summary>
    public static readonly IVFSprite ButtonStorySelect = new Sprite("button_story_selectstory");

    /// <summary>ストーリーOKボタン</summary>
    public static readonly IVFSprite ButtonDrumOK = new Sprite("button_storyshop_ok");

    /// <summary>WhatAppボタン</summary>
    public static readonly IVFSprite ButtonBargainWhatApp = new Sprite("button_bargain_what_app");

    /// <summary>シェアボタン</summary>
    public static readonly IVFSprite ButtonBargainShare = new Sprite("button_bargain_share");

    /// <summary>開くボタン</summary>
    public static readonly IVFSprite ButtonBargainOpen = new Sprite("button_bargain_open");

    /// <summary>インストールボタン</summary>
    public static readonly IVFSprite ButtonBargainInstall = new Sprite("button_bargain_install");

    /// <summary>プレイボタン</summary>
    public static readonly IVFSprite ButtonBargainPlay = new Sprite("button_bargain_play");

    /// <summary>終了済みマスク</summary>
    public static readonly IVFSprite MaskBargainComplete = new Sprite("object_item_bargain_complete");

    /// <summary>インストール訴求ボタン</summary>
    public static readonly IVFSprite ButtonBargainPopupInstall = new Sprite("button_promotion_install");

    /// <summary>交換ボタン（Popup用）</summary>
    public static readonly IVFSprite PopupButtonExchange = new Sprite("button_exchange");

    /// <summary>コインショップへボタン</summary>
    public static readonly IVFSprite PopupButtonGoCoinShop = new Sprite("button_go_coinshop");

    /// <summary>次の章へ進むボタン</summary>
    public static readonly IVFSprite PopupButtonGoChapter = new Sprite("button_go_chapter");

    /// <summary>ストーリーマップへボタン</summary>
    public static readonly IVFSprite PopupButtonGoStoryMap = new Sprite("button_go_storymap");

    /// <summary>英知タブオフ</summary>
    public static readonly IVFSprite EventMotedoTabMotedoOff = new Sprite("button_event_motedo_off");

    /// <summary>英知タブオン</summary>
    public static readonly IVFSprite EventMotedoTabMotedoOn = new Sprite("button_event_motedo_on");

    /// <summary>イベント英知タブオフ</summary>
    public static readonly IVFSprite EventMotedoTabEveMotedoOff = new Sprite("button_event_evemotedo_off");

    /// <summary>イベント英知タブオン</summary>
    public static readonly IVFSprite EventMotedoTabEveMotedoOn = new Sprite("button_event_evemotedo_on");

    #endregion

    #region スプライト定義

    /// <summary>
    /// Private and nested, so only ShopAtlas can create sprites bound to its own atlas; callers see
    /// them only as IVFSprite.
    /// </summary>
    private class Sprite : VFSprite
    {
        /// <summary>
        /// Every sprite gets the shared ResourceAtlas instance with its name, so all fields in this
        /// class point to the same atlas.
        /// </summary>
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }

    #endregion
}
