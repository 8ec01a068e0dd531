/// <summary>
/// Downloadable textures for the status popup. Every field is static readonly, so each DlTexture is
/// made once, when the class is first used, and shared by all popup builds. Each Off/On pair
/// differs only in the off/on suffix of its file name, so renaming one file means renaming its
/// partner as well. The build helper uses BgPopUpStatus as the season-two background. It uses the
/// Tab3 entries for the three-tab layout of season one and the Tab2 entries for the two-tab layout
/// of season two. The love tab always takes the Tab3 love textures whatever the season. The file
/// name is the only key to the downloaded asset, so a typo here does not show up until that asset
/// is requested.
/// </summary>
public static class DoubtTwoStatusPopupTexture {

    /// <summary>
    /// 白背景(ミニヘッダーがあるバージョン)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture BgPopUpStatus = new DlTexture("d2_bg_status_popup_status.png");

    /// <summary>
    /// 白背景(プレイ・ダブル選択)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture BgPopUpSelectPlayDoubt = new DlTexture("d2_bg_status_popup_select_play_doubt.png");

    /// <summary>
    /// 2tab ダブル (解禁)[ダブル1・ダブル2共通]
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Tab2DoubtOff = new DlTexture("d2_button_status_popup_2tab_doubt_off.png");

    /// <summary>
    /// 2tab ダブル(選択中)[ダブル1・ダブル2共通]
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Tab2DoubtOn = new DlTexture("d2_button_status_popup_2tab_doubt_on.png");

    /// <summary>
    /// 3tab ダブル (解禁)[ダブル1・ダブル2共通]
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Tab3DoubtOff = new DlTexture("d2_button_status_popup_3tab_doubt_off.png");

    /// <summary>
    /// 3tab ダブル(選択中)[ダブル1・ダブル2共通]
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Tab3DoubtOn = new DlTexture("d2_button_status_popup_3tab_doubt_on.png");

    /// <summary>
    /// 3tab ラブ (解禁)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Tab3LoveOff = new DlTexture("d2_button_status_popup_3tab_love_off.png");

    /// <summary>
    /// 3tab ラブ(選択中)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Tab3LoveOn = new DlTexture("d2_button_status_popup_3tab_love_on.png");

    /// <summary>
    /// 2tab プレイ・ダブル選択 (解禁)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Tab2PlayDoubtSelectOff = new DlTexture("d2_button_status_popup_2tab_select_doubt_off.png");

    /// <summary>
    /// 2tab プレイ・ダブル選択(選択中)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Tab2PlayDoubtSelectOn = new DlTexture("d2_button_status_popup_2tab_select_doubt_on.png");

    /// <summary>
    /// 3tab プレイ・ダブル選択 (解禁) 
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Tab3PlayDoubtSelectOff = new DlTexture("d2_button_status_popup_3tab_select_doubt_off.png");

    /// <summary>
    /// 3tab プレイ・ダブル選択(選択中)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Tab3PlayDoubtSelectOn = new DlTexture("d2_button_status_popup_3tab_select_doubt_on.png");

    /// <summary>
    /// ダブル終了 (解禁)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture DamemberEndOff = new DlTexture("d2_object_status_popup_doubt_part_damember_off.png");

    /// <summary>
    /// ダブル終了(クリア)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture DamemberEndOn = new DlTexture("d2_object_status_popup_doubt_part_damember_on.png");

    /// <summary>
    /// ラブ終了 (解禁)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture LoveEndOff = new DlTexture("d2_object_status_popup_doubt_part_love_off.png");

    /// <summary>
    /// ラブ終了(クリア)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture LoveEndOn = new DlTexture("d2_object_status_popup_doubt_part_love_on.png");

    /// <summary>
    /// シークレット終了 (解禁)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture SecretEndOff = new DlTexture("d2_object_status_popup_doubt_part_secret_off.png");

    /// <summary>
    /// シークレット終了(クリア)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture SecretEndOn = new DlTexture("d2_object_status_popup_doubt_part_secret_on.png");

    /// <summary>
    /// トゥルーエンド (解禁)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture TrueEndOff = new DlTexture("d2_object_status_popup_doubt_part_true_off.png");

    /// <summary>
    /// トゥルーエンド(クリア)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture TrueEndOn = new DlTexture("d2_object_status_popup_doubt_part_true_on.png");

    /// <summary>
    /// ボタン ダブル1の選択画面「決定！」(選択不可)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt1ButtonPinkSelectOff = new DlTexture("d2_button_status_popup_select_off_color_on_doubt_1.png");

    /// <summary>
    /// ボタン ダブル1の選択画面「決定！」(選択可能)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt1ButtonPinkSelectOn = new DlTexture("d2_button_status_popup_select_on_color_on_doubt_1.png");

    /// <summary>
    ///  ダブル1のボタングレー (選択不可)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt1ButtonGlaySelectOff = new DlTexture("d2_button_status_popup_select_off_color_off_doubt_1.png");

    /// <summary>
    /// ボタン ダブルのボタングレー (選択可能)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt1ButtonGlaySelectOn = new DlTexture("d2_button_status_popup_select_on_color_off_doubt_1.png");

    
    /// <summary>
    /// ボタン ダブル2の選択画面「決定！」(選択不可)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt2ButtonPinkSelectOff = new DlTexture("d2_button_status_popup_select_off_color_on_doubt_2.png");

    /// <summary>
    /// ボタン ダブル2の選択画面「決定！」(選択可能)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt2ButtonPinkSelectOn = new DlTexture("d2_button_status_popup_select_on_color_on_doubt_2.png");

    /// <summary>
    ///  ダブル2のボタングレー (選択不可)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt2ButtonGlaySelectOff = new DlTexture("d2_button_status_popup_select_off_color_off_doubt_2.png");

    /// <summary>
    /// ボタン ダブルのボタングレー (選択可能)
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt2ButtonGlaySelectOn = new DlTexture("d2_button_status_popup_select_on_color_off_doubt_2.png");

     /// <summary>
    /// ボタン ダブル２のパーツ赤
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt2Button = new DlTexture("d2_button_status_popup_doubt_2.png");

     /// <summary>
    /// ボタン プレイ・ダブル選択
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture PlayDoubtButtonOff = new DlTexture("d2_button_status_popup_play_doubt_off.png");

   

    /// <summary>
    /// Paired with PlayDoubtButtonOff. The two file names differ only in the off/on suffix.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture PlayDoubtButtonOn = new DlTexture("d2_button_status_popup_play_doubt_on.png");

    /// <summary>
    /// ダブル1の「プレイ中」または「プレイするダブル確認」の画面のサムネイル 
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt1ThumnailNowPlay = new DlTexture("d2_object_status_popup_thum_now_doubt_1.png");

     /// <summary>
    /// ダブル2の「プレイ中」または「プレイするダブル確認」の画面のサムネイル 
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt2ThumnailNowPlay = new DlTexture("d2_object_status_popup_thum_now_doubt_2.png");

    /// <summary>
    /// ダブル1の変更後画面のサムネイル 
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt1ThumnailPlayConfirm = new DlTexture("d2_object_status_popup_thum_play_doubt_1.png");

     /// <summary>
    /// ダブル2の変更後画面のサムネイル 
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture Doubt2ThumnailPlayConfirm = new DlTexture("d2_object_status_popup_thum_play_doubt_2.png");

    /// <summary>
    /// プレイ・ダブル表示選択画面オブジェクト四角プレート
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture PlayDoubtSelectPlate = new DlTexture("d2_object_status_popup_select.png");

    /// <summary>
    /// プレイ中または選択中のダブルを示すフレーム ※プレイ・ダブル表示選択画面、ダブル１選択画面、ダブル２選択画面で使用
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture NowPlayFrame = new DlTexture("d2_object_status_popup_now_play_frame2.png");
}
