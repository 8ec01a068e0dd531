/*
 * Declares the downloadable textures for the appeal-time event screens as static readonly fields.
 * Each field is a DlTexture built from a file name during static initialization, so every user of
 * a field shares one instance. The selection screen takes its four choice button images from here.
 * The remaining fields cover the top screen, results, stamina, item buttons, fever headers and
 * banners, tutorial overlays and the opening effect.
 */
using LANNEZO.Core;

public class EventAppealTimeTexture {
    /// <summary>
    /// Top and result backgrounds. EventResultGoodBackground loads the result_normal file, and
    /// EventResultExcellentBackground loads the result_excellent file.
    /// </summary>
    public static readonly IVFTexture EventTopBackground          = new DlTexture("bg_event_appealtime_top.png");
    public static readonly IVFTexture EventResultExcellentBackground          = new DlTexture("bg_event_appealtime_result_excellent.png");
    public static readonly IVFTexture EventResultGoodBackground          = new DlTexture("bg_event_appealtime_result_normal.png");
    /// <summary>
    /// The explanation button and the content image it names share the explain and
    /// whats_event_appeal files.
    /// </summary>
    public static readonly IVFTexture EventAppealTimeExplanationButton          = new DlTexture("button_event_appealtime_explain.png");
    public static readonly IVFTexture EventExplanationContent          = new DlTexture("bg_event_appealtime_whats_event_appeal.png");
    /// <summary>
    /// The start base is a slice image, as its file name marks, and the start button and
    /// start-again button follow it.
    /// </summary>
    public static readonly IVFTexture EventAppealTimeStartBase          = new DlTexture("object_event_appealtime_start_base_slice.png");
    public static readonly IVFTexture EventAppealTimeStart          = new DlTexture("button_event_appealtime_start.png");
    /// <summary>
    /// The Doubtyna image and its comment image for the top screen.
    /// </summary>
    public static readonly IVFTexture TopDoubtyna          = new DlTexture("object_event_appealtime_doubtyna.png");
    public static readonly IVFTexture TopDoubtynaComment          = new DlTexture("object_event_appealtime_doubtyna_comment.png");
    public static readonly IVFTexture ToTopButton          = new DlTexture("button_event_appealtime_top.png");
    public static readonly IVFTexture EventAppealTimeStartAgain          = new DlTexture("button_even_tappealtime_start_again.png");
    /// <summary>
    /// Heart images in on and off states. EventAppealTimeSession.EventMaxStamina is fixed at 5.
    /// </summary>
    public static readonly IVFTexture StaminaOnIcon          = new DlTexture("object_event_appealtime_heart_gage_on.png");
    public static readonly IVFTexture StaminaOffIcon          = new DlTexture("object_event_appealtime_heart_gage_off.png");
    /// <summary>
    /// Textures for the four choice buttons built by EventAppealTimeSelectionBuildHelper, which
    /// sets each one 406 wide.
    /// </summary>
    public static readonly IVFTexture ChoiceA          = new DlTexture("button_event_appealtime_choice_a.png");
    public static readonly IVFTexture ChoiceB          = new DlTexture("button_event_appealtime_choice_b.png");
    public static readonly IVFTexture ChoiceC          = new DlTexture("button_event_appealtime_choice_c.png");
    public static readonly IVFTexture ChoiceD          = new DlTexture("button_event_appealtime_choice_d.png");
    /// <summary>
    /// Fever lettering, the item count base, and the base for the current ranking shown on the
    /// result screen.
    /// </summary>
    public static readonly IVFTexture FeverCheckLetter          = new DlTexture("object_event_appealtime_text_fever.png");
    public static readonly IVFTexture ItemCountBase          = new DlTexture("object_event_appealtime_item_count_base.png");
    public static readonly IVFTexture CurrentRankingBase          = new DlTexture("object_event_appealtime_result_motedo_ranking_base.png");
    public static readonly IVFTexture ItemFooter                 = new DlTexture("bg_event_appealtime_item_footer.png");
    /// <summary>
    /// Fever header bars come in x3 and x5 variants, each with a top-screen file and a
    /// result-screen file.
    /// </summary>
    public static readonly IVFTexture FeverThreeTimesHeaderTop          = new DlTexture("bar_event_appealtime_top_fever_3.png");
    public static readonly IVFTexture FeverThreeTimesHeaderResult          = new DlTexture("bar_event_appealtime_result_fever_3.png");
    public static readonly IVFTexture FeverFiveTimesHeaderTop          = new DlTexture("bar_event_appealtime_top_fever_5.png");
    public static readonly IVFTexture FeverFiveTimesHeaderResult          = new DlTexture("bar_event_appealtime_result_fever_5.png");
    /// <summary>
    /// Remaining-time bases follow the same x3 and x5 split as the headers above.
    /// </summary>
    public static readonly IVFTexture FeverThreeLeftTimeBase          = new DlTexture("object_event_appealtime_fever_remain_time_base_x3.png");
    public static readonly IVFTexture FeverFiveLeftTimeBase          = new DlTexture("object_event_appealtime_fever_remain_time_base_x5.png");
    /// <summary>
    /// Item buttons come in off and on pairs for time stop, choice delete and triple fever. The
    /// ItemTenTimesOnce pair loads the special_fever files.
    /// </summary>
    public static readonly IVFTexture ItemStopTimeLimitOff          = new DlTexture("button_event_appealtime_item_time_off.png");
    public static readonly IVFTexture ItemStopTimeLimitOn          = new DlTexture("button_event_appealtime_item_time_on.png");
    public static readonly IVFTexture ItemDeleteChoiceOff          = new DlTexture("button_event_appealtime_item_choice_off.png");
    public static readonly IVFTexture ItemDeleteChoiceOn          = new DlTexture("button_event_appealtime_item_choice_on.png");
    public static readonly IVFTexture ItemThreeTimesFeverOff          = new DlTexture("button_event_appealtime_item_fever_3_off.png");
    public static readonly IVFTexture ItemThreeTimesFeverOn          = new DlTexture("button_event_appealtime_item_fever_3_on.png");
    public static readonly IVFTexture ItemTenTimesOnceOff          = new DlTexture("button_event_appealtime_item_special_fever_off.png");
    public static readonly IVFTexture ItemTenTimesOnceOn          = new DlTexture("button_event_appealtime_item_special_fever_on.png");
    /// <summary>
    /// Tutorial images: an OK button, plus explanation, attention and mask overlays for the items
    /// and the clock. The clock mask is a slice image.
    /// </summary>
    public static readonly IVFTexture TutorialOkButton          = new DlTexture("button_event_appealtime_tutorial_ok.png");
    public static readonly IVFTexture TutorialItemExplanation          = new DlTexture("object_event_appealtime_tutorial_appealitem.png");
    public static readonly IVFTexture TutorialItemExplanationMask          = new DlTexture("object_event_appealtime_tutorial_appealitem_mask.png");
    public static readonly IVFTexture TutorialClockMask          = new DlTexture("object_event_appealtime_tutorial_attention_clock_slice.png");
    public static readonly IVFTexture TutorialClockAttention          = new DlTexture("object_event_appealtime_tutorial_attention_clock.png");
    public static readonly IVFTexture TutorialItemAttention   = new DlTexture("object_event_appealtime_tutorial_attention_use_item.png");
    public static readonly IVFTexture TutorialItemMask        = new DlTexture("object_event_appealtime_tutorial_use_item_mask.png");
    /// <summary>
    /// Opening effect pieces: box top and bottom slices, open and closed letters, and a normal and
    /// a special heart.
    /// </summary>
    public static readonly IVFTexture BoxTop                = new DlTexture("object_event_appealtime_effect_start_box_top_slice.png");
    public static readonly IVFTexture BoxBottom             = new DlTexture("object_event_appealtime_effect_start_box_bottom_slice.png");
    public static readonly IVFTexture LetterOpen            = new DlTexture("object_event_appealtime_effect_letter_open.png");
    public static readonly IVFTexture LetterClose           = new DlTexture("object_event_appealtime_effect_letter_close.png");
    public static readonly IVFTexture LetterHeartNormal     = new DlTexture("object_event_appealtime_effect_letter_heart.png");
    public static readonly IVFTexture LetterHeartSpecial    = new DlTexture("object_event_appealtime_effect_letter_heart_sp.png");
    /// <summary>
    /// Header and footer bars and the normal or special background for the effect screen.
    /// </summary>
    public static readonly IVFTexture EffectHeader            = new DlTexture("bar_event_appealtime_choice_top.png");
    public static readonly IVFTexture EffectFooter            = new DlTexture("bar_event_appealtime_choice_bottom.png");
    public static readonly IVFTexture EffectBackgroundgNormal = new DlTexture("bg_event_appealtime_effect_normal.png");
    public static readonly IVFTexture EffectBackgroundSpecial = new DlTexture("bg_event_appealtime_effect_special.png");   
    /// <summary>
    /// Fever banner areas, one each for the top screen, a success result and an excellent result.
    /// </summary>
    public static readonly IVFTexture FeverBannerAreaTop      = new DlTexture("object_event_appealtime_fever_banner_area_top.png");
    public static readonly IVFTexture FeverBannerAreaSuccess  = new DlTexture("object_event_appealtime_fever_banner_area_success.png");
    public static readonly IVFTexture FeverBannerAreaExcellent= new DlTexture("object_event_appealtime_fever_banner_area_excellent.png");
    
}
