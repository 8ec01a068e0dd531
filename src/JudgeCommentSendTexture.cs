/// <summary>
/// Gathers the image handles for the judge comment sending screen into one static class: its tabs,
/// its confirmation popup and its profile-setting popup. Each handle is built once as a DlTexture
/// from an image file name. Because every field is static readonly, the handles are created when
/// the type is initialized, every caller gets the same instance, and no field can be reassigned
/// afterward. Several controls come in on/off pairs, such as the send and confirm tabs, the confirm
/// button and the four approach buttons, so a caller chooses one field of a pair by UI state
/// instead of changing a texture. The class has no methods and no mutable state.
/// </summary>
public class JudgeCommentSendTexture
{

    // コメント送信背景
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentSendBackground = new DlTexture(
        "bg_judge_comment.png"
        );

    // JudgeDefineProfilePopUp
    // プロフィール設定ボタン
    public static readonly LANNEZO.Core.IVFTexture JudgeDefineProfileButton = new DlTexture(
        "button_judge_comment_profile_setting.png"
    );
    // プロフィール変更ボタン
    public static readonly LANNEZO.Core.IVFTexture JudgeChangeProfileButton = new DlTexture(
        "button_judge_comment_profile_change.png"
    );
    // テキストとフォームと下地
    public static readonly LANNEZO.Core.IVFTexture BackgroundJudgeDefineProfile = new DlTexture(
        "object_judge_comment_profile_base.png"
    );
    // 送信タブ選択時
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentSendTabSelected = new DlTexture(
        "button_judge_comment_tab_send_on.png"
    );
    // 送信タブ非選択時
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentSendTabNotSelect = new DlTexture(
        "button_judge_comment_tab_send_off.png"
    );
    // 確認タブ選択時
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentConfirmTabSelected = new DlTexture(
        "button_judge_comment_tab_confirm_on.png"
        );
    // 確認タブ非選択時
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentConfirmTabNotSelect = new DlTexture(
        "button_judge_comment_tab_confirm_off.png"
        );
    // コメント送信部分背景
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentSendBody = new DlTexture(
        "object_judge_comment_send_body.png"
        );
    // コメント送信のロゴ
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentLogo = new DlTexture(
        "bar_judge_comment_send_popup.png"
        );
    // 確認部分背景
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentConfirmBody = new DlTexture(
        "object_judge_comment_confirm_body.png"
        );
    // 送信されていない場合のアイコン
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentNotSendIcon = new DlTexture(
        "object_judge_status_balloon_doubtyna.png"
    );
    // 送信する場合のOKボタン
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentSendButton = new DlTexture(
        "button_judge_comment_send.png"
        );
    // 送信する場合の閉じるボタン
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentSendButtonNotUse = new DlTexture(
        "button_judge_comment_close.png"
        );
    // まだ送っていない状態の確認ボタン
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentConfirmButtonOn = new DlTexture(
        "button_judge_comment_confirm_on.png"
        );
    // 送信後のを確認ボタン
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentConfirmButtonOff = new DlTexture(
        "button_judge_comment_confirm_off.png"
        );
    // コメントを書き直すボタン
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentRewriteButton = new DlTexture(
        "button_judge_comment_edit.png"
        );
    // 確認ポップアップ背景
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentConfirmPopUpBackground = new DlTexture(
        "bg_judge_comment_confirm_popup.png"
        );
    // コメント送信確認ポップアップ
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentSendPopupBackground = new DlTexture(
        "bg_judge_common_popup.png"
        );
    // コメント送信ポップアップ
    public static readonly LANNEZO.Core.IVFTexture JudgeCommentSendPopUpBody = new DlTexture(
        "object_judge_comment_send_popup_base.png"
    );

    // アプローチ選択ボタン　アプローチAから
    public static readonly LANNEZO.Core.IVFTexture ApproachButtonA = new DlTexture(
        "button_judge_comment_send_approach_a_on.png"
    );
    /// <summary>
    /// Active image for approach B, the counterpart of NotApproachButtonB below; the two file names
    /// differ only in the _on versus _off suffix, so a caller switching between enabled and
    /// disabled looks picks one of the two fields.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture ApproachButtonB = new DlTexture(
        "button_judge_comment_send_approach_b_on.png"
    );
    /// <summary>
    /// Active image for approach C; the matching disabled image is NotApproachButtonC, which loads
    /// the file with the _off suffix.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture ApproachButtonC = new DlTexture(
        "button_judge_comment_send_approach_c_on.png"
    );
    /// <summary>
    /// Active image for approach D, the last of the four enabled approach buttons that begin with
    /// ApproachButtonA.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture ApproachButtonD = new DlTexture(
        "button_judge_comment_send_approach_d_on.png"
    );
    // ボタン非活性版
    public static readonly LANNEZO.Core.IVFTexture NotApproachButtonA = new DlTexture(
        "button_judge_comment_send_approach_a_off.png"
    );
    /// <summary>
    /// Disabled image for approach B, loaded from the _off file that pairs with the _on file used
    /// by ApproachButtonB.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture NotApproachButtonB = new DlTexture(
        "button_judge_comment_send_approach_b_off.png"
    );
    /// <summary>
    /// Disabled image for approach C; its file name differs from ApproachButtonC's only in the _off
    /// suffix.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture NotApproachButtonC = new DlTexture(
        "button_judge_comment_send_approach_c_off.png"
    );
    /// <summary>
    /// Disabled image for approach D, which completes the four _off images that mirror the four _on
    /// images above, one per approach letter A to D.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture NotApproachButtonD = new DlTexture(
        "button_judge_comment_send_approach_d_off.png"
    );

    /// <summary>
    /// Background for the comment input area; unlike every other texture in this class, it loads a
    /// .jpg file rather than a .png.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture CommentInputArea = new DlTexture(
        "bg_comment_input.jpg"
    );
    /// <summary>
    /// Uses the same file name as JudgeCommentConfirmPopUpBackground but comes from its own
    /// DlTexture construction, so the two fields are distinct objects that name one image file; a
    /// change to either file name affects only the field that uses it.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture CommentConfirmBackground = new DlTexture(
        "bg_judge_comment_confirm_popup.png"
    );
    // コメントバー　新しく送るコメント
    public static readonly LANNEZO.Core.IVFTexture NewCommentBar = new DlTexture(
        "bar_judge_comment_new.png"
    );
    // コメントバー　バックアップコメント：退避している出来事
    public static readonly LANNEZO.Core.IVFTexture BeforeCommentBar = new DlTexture(
        "bar_judge_comment_before.png"
    );

    // プロフィール設定画面:ポップアップ背景
    public static readonly LANNEZO.Core.IVFTexture ProfilePopUpBackground =  new DlTexture(
        "bg_judge_profile_popup_setting.png"
    );
    // プロフィール設定完了：ポップアップ背景
    public static readonly LANNEZO.Core.IVFTexture ProfileFinishPopUpBackground = new DlTexture(
        "bg_judge_profile_popup_confirm.png"
    );
    // 決定ボタン(メインのみ)
    public static readonly LANNEZO.Core.IVFTexture SettingButtonOn = new DlTexture(
        "button_judge_profile_set_on.png"
    );
    // 変更ボタン(サブで共通で使う)
    public static readonly LANNEZO.Core.IVFTexture SettingButtonOff = new DlTexture(
        "button_judge_profile_set_off.png"
    );
    // スクロール背景
    public static readonly LANNEZO.Core.IVFTexture ScrollBackground = new DlTexture(
        "object_judge_profile_value_base.png"
    );
    // プルダウンつき背景
    public static readonly LANNEZO.Core.IVFTexture EditPullDown = new DlTexture(
        "button_judge_profile_pulldown.png"
    );
    // テキスト空白版
    public static readonly LANNEZO.Core.IVFTexture ProfilePopUpTextBlank = new DlTexture(
        "object_judge_profile_popup_text_blank.png"
    );
    // テキスト変更版
    public static readonly LANNEZO.Core.IVFTexture ProfilePopUpTextChange = new DlTexture(
        "object_judge_profile_popup_text_change.png"
    );
}
