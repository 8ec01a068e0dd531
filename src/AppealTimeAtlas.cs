/*
 * Declares the appeal-time atlas sprites. Each static field names one sprite and binds it, through
 * the nested Sprite class, to the single AppealTimeAtlas instance. The Name and LocalDir overrides
 * give the AbstractVFResourceAtlas base the atlas name and local directory. Other code can then
 * pass these fields wherever an IVFSprite is expected.
 */
using LANNEZO.Core;

public class AppealTimeAtlas : AbstractVFResourceAtlas
{
    /// <summary>アトラス名</summary>
    private const string AtlasName = "AppealTimeAtlas";

    /// <summary>
    /// Must stay above every sprite field. Static initializers run in textual order, so a sprite
    /// declared before this line would pass a still-null ResourceAtlas to its base constructor.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new AppealTimeAtlas();

    /// <summary>
    /// Each string is passed unchanged as the sprite's name within the atlas.
    /// </summary>
    public static readonly IVFSprite StartButton = new Sprite("button_appealtime_start");
    public static readonly IVFSprite AppealAgainButton = new Sprite("button_appealtime_start_again");
    public static readonly IVFSprite ExplanationButton = new Sprite("button_appealtime_explain");
    public static readonly IVFSprite CoinShopButton = new Sprite("button_appealtime_shop");
    public static readonly IVFSprite TopButton = new Sprite("button_appealtime_top");
    public static readonly IVFSprite TopCurrentMotedoScoreFrame = new Sprite("object_appealtime_motedo_score_base");
    public static readonly IVFSprite GapToGoalmotedoScoreFrame = new Sprite("object_appealtime_motedo_base");
    public static readonly IVFSprite StartButtonBase = new Sprite("object_appealtime_start_base_slice");
    public static readonly IVFSprite StaminaOffIcon = new Sprite("object_appealtime_heart_gage_off");
    public static readonly IVFSprite StaminaOnIcon = new Sprite("object_appealtime_heart_gage_on");
    public static readonly IVFSprite StaminaCountBase = new Sprite("object_appealtime_stamina_other_base");

    public static readonly IVFSprite DoubtynaIcon = new Sprite("object_appealtime_doubtyna");
    public static readonly IVFSprite DoubtynaComment = new Sprite("object_appealtime_doubtyna_comment");
    public static readonly IVFSprite ResultExcellentIcon = new Sprite("object_appealtime_result_great_success");
    public static readonly IVFSprite ResultGoodIcon = new Sprite("object_appealtime_result_success");
    public static readonly IVFSprite GotMotedoScoreFrame = new Sprite("object_appealtime_motedo_score_get_base");
    public static readonly IVFSprite ResultCurrentMotedoScoreFrame = new Sprite("object_appealtime_result_motedo_score_base");
    public static readonly IVFSprite RandomCommentBase = new Sprite("object_appealtime_comment_base_slice");
    public static readonly IVFSprite ChoiceAButton = new Sprite("button_appealtime_choice_a_slice");
    public static readonly IVFSprite ChoiceBButton = new Sprite("button_appealtime_choice_b_slice");
    public static readonly IVFSprite ChoiceCButton = new Sprite("button_appealtime_choice_c_slice");
    public static readonly IVFSprite TapButton = new Sprite("button_appealtime_result_tap");
    public static readonly IVFSprite AppealTimeFeverIcon1 = new Sprite("object_appealtime_result_fever_01");
    public static readonly IVFSprite AppealTimeFeverIcon2 = new Sprite("object_appealtime_result_fever_02");
    public static readonly IVFSprite AppealTimeResultFever = new Sprite("object_appealtime_result_get_motedo_fever");

    public static readonly IVFSprite StaminaRecoverButton = new Sprite("button_popup_stamina_recover");
    public static readonly IVFSprite GoCoinShopButton = new Sprite("button_go_coinshop");
    public static readonly IVFSprite ObjectPopupCharmBishopRight = new Sprite("object_popup_charm_bishop_right");

    protected override string Name
    {
        get
        {
            // The base class gets the atlas name only through this override, keeping it defined
            // once in AtlasName.
            return AtlasName;
        }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get
        {
            // The directory comes from ResourceDirectory and is kept apart from the atlas name.
            return ResourceDirectory.AppealTimeAtlas;
        }
    }

    /// <summary>
    /// Being private, sprites bound to this atlas can only be declared inside AppealTimeAtlas. Its
    /// constructor always passes ResourceAtlas as the atlas argument.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name) :
            base(ResourceAtlas, name)
        {

        }
    }
}
