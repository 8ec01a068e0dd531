using LANNEZO.Core;

/// <summary>
/// PopUpAtlas.
/// </summary>
public class PopUpAtlas : AbstractVFResourceAtlas {

  /// <summary>
  /// アトラス名.
  /// </summary>
  private const string AtlasName = "PopUp";

  /// <summary>
  /// IVFResourceAtlasの実装クラス.
  /// </summary>
  private static readonly IVFResourceAtlas ResourceAtlas = new PopUpAtlas();

  /// <summary>
  /// 戻る.
  /// </summary>
  public static readonly IVFSprite Back = new Sprite("back");

  /// <summary>
  /// 小さいポップアップ背景.
  /// </summary>
  public static readonly IVFSprite BgPopupSmall = new Sprite("bg_popup_small");

  /// <summary>
  /// 中くらいのポップアップ背景.
  /// </summary>
  public static readonly IVFSprite BgPopupMiddle = new Sprite("bg_popup_middle");

  /// <summary>
  /// 大きいポップアップ背景.
  /// </summary>
  public static readonly IVFSprite BgPopupLarge = new Sprite("bg_popup_large");

  /// <summary>
  /// 閉じるボタン.
  /// </summary>
  public static readonly IVFSprite ButtonPopupClose = new Sprite("button_popup_close");

  /// <summary>
  /// 続けるボタン.
  /// </summary>
  public static readonly IVFSprite ButtonPopupContinue = new Sprite("button_popup_continue");

  /// <summary>
  /// マイページボタン.
  /// </summary>
  public static readonly IVFSprite ButtonPopupMypage = new Sprite("button_popup_mypage");

  /// <summary>
  /// いいえボタン.
  /// </summary>
  public static readonly IVFSprite ButtonPopupNO = new Sprite("button_popup_no");

  /// <summary>
  /// はいボタン.
  /// </summary>
  public static readonly IVFSprite ButtonPopupYes = new Sprite("button_popup_yes");

  /// <summary>
  /// OKボタン.
  /// </summary>
  public static readonly IVFSprite ButtonPopupOK = new Sprite("button_popup_ok");

  /// <summary>
  /// 選びなおす.
  /// </summary>
  public static readonly IVFSprite ButtonReselect = new Sprite("button_achievement_endselect_popup_reselect");

  /// <summary>
  /// 左のナイト.
  /// </summary>
  public static readonly IVFSprite ObjectPopupCharmKnigtLeft = new Sprite("object_popup_charm_knight_left");

  /// <summary>
  /// 右のナイト.
  /// </summary>
  public static readonly IVFSprite ObjectPopupCharmKnigtRight = new Sprite("object_popup_charm_knight_right");

  /// <summary>
  /// コモンマスク背景.
  /// </summary>
  public static readonly IVFSprite CommonMaskBackground = new Sprite("bg_common_mask_slice");

  /// <summary>
  /// 注意アイコン.
  /// </summary>
  public static readonly IVFSprite IconCaution = new Sprite("icon_caution");

  /// <summary>
  /// チュートリアル背景.
  /// </summary>
  public static readonly IVFSprite BgTutorial = new Sprite("bg_tutorial_frame_slice");

  /// <summary>
  /// チュートリアルマスク背景.
  /// </summary>
  public static readonly IVFSprite BgTutorialMask = new Sprite("bg_tutorial_mask_slice");

  /// <summary>
  /// 病気でプレイできないポップアップラベルのベース画像.
  /// </summary>
  public static readonly IVFSprite NoPlayPopupLabelBase = new Sprite("object_noplay_label_base");

  /// <summary>
  /// 病気でプレイできないポップアップの、問い合わせボタン.
  /// </summary>
  public static readonly IVFSprite NoPlayInquiryButton =  new Sprite("button_noplay_inquiry");

  /// <summary>
  /// 規約小ボタン.
  /// </summary>
  public static readonly IVFSprite PolicyAgreeSmallButton = new Sprite("button_popup_policy_agree_small");

  /// <summary>
  /// 規約小ボタン.
  /// </summary>
  public static readonly IVFSprite PolicyDisagreeSmallButton = new Sprite("button_popup_policy_disagree_small");

  /// <summary>
  /// 規約ボタン.
  /// </summary>
  public static readonly IVFSprite PolicyReadButton = new Sprite("button_popup_policy_read");

  /// <summary>
  /// 規約ボタン.
  /// </summary>
  public static readonly IVFSprite PolicyAgreeButton = new Sprite("button_popup_policy_agree");

  /// <summary>
  /// 規約ボタン.
  /// </summary>
  public static readonly IVFSprite PolicyDisagreeButton = new Sprite("button_popup_policy_disagree");

  /// <summary>
  /// アトラス名を取得する.
  /// </summary>
  protected override string Name {
    // Every sprite below is bound to the shared ResourceAtlas instance. It is declared above the
    // sprite fields on purpose: static initializers run in textual order, so moving it below them
    // would pass null to each sprite's base constructor. Name reports "PopUp" for that shared
    // instance.
    get { return PopUpAtlas.AtlasName; }
  }

  /// <summary>
  /// UnityInternalからReadする際のディレクトリ.
  /// </summary>
  protected override IVFLocalDirectory LocalDir {
    // The read directory comes from ResourceDirectory and is independent of Name above, so
    // renaming the atlas does not move where it is read from, and the reverse holds too. Sprite
    // names given below are plain strings and are not checked at compile time.
    get { return ResourceDirectory.PopUpAtlas; }
  }

  /// <summary>
  /// VFSpriteの実装クラス.
  /// </summary>
  private class Sprite : VFSprite {

    /// <summary>
    /// Initializes a new instance of the <see cref="PopUpAtlas.Sprite"/> class.
    /// </summary>
    /// <param name="name">Name.</param>
    public Sprite(string name) : base(PopUpAtlas.ResourceAtlas, name) {}
  }
}
