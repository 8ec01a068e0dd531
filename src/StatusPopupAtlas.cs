/*
 * Defines the sprite atlas for the status popup and the named sprite handles that draw from it.
 * The two overrides give the atlas its game object name and its local resource directory. One
 * shared StatusPopupAtlas instance is held in ResourceAtlas, and the nested Sprite type binds
 * every public sprite field to that instance by sprite name. Static fields initialize in textual
 * order, so ResourceAtlas must stay declared above the sprite fields; otherwise each Sprite would
 * receive a null atlas.
 */
using LANNEZO.Core;

/// <summary>
/// UI alias設定用リソースUIAtlas - 『StatusPopUpAtlas.prefab』用
/// </summary>
public class StatusPopupAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Atlasのgameobject名
    /// </summary>
    private const string AtlasName = "StatusPopUpAtlas";

    /// <summary>
    /// Name and LocalDir are the two values this atlas adds on top of the base atlas type: the
    /// AtlasName constant and the StatusPopUp resource directory.
    /// </summary>
    protected override string Name { get { return AtlasName; } }

    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StatusPopUp; } }

    #region 定数

    /// <summary>
    /// Sprite生成パッケージ
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StatusPopupAtlas();

    #endregion

    /// <summary>
    /// UIAtlasを操作するインターフェイス - 『StatusPopUp』の部品
    /// </summary>
    private class Sprite : VFSprite
    {
        /// <summary>
        /// Every sprite built through this type shares the single ResourceAtlas instance, so
        /// callers pass only the sprite name.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name)
        {
        }
    }

    // StatusPopup_DoubtPart_の用の画像
    public static readonly IVFSprite DoubtPart1st = new Sprite("object_status_popup_doubt_part_1st");
    public static readonly IVFSprite DoubtPart2nd = new Sprite("object_status_popup_doubt_part_2nd");
    public static readonly IVFSprite DoubtPart3rd = new Sprite("object_status_popup_doubt_part_3rd");
    public static readonly IVFSprite DoubtPart4th = new Sprite("object_status_popup_doubt_part_4th");
    public static readonly IVFSprite DoubtPart5th = new Sprite("object_status_popup_doubt_part_5th");
    public static readonly IVFSprite DoubtPart6th = new Sprite("object_status_popup_doubt_part_6th");
    public static readonly IVFSprite DoubtPart7th = new Sprite("object_status_popup_doubt_part_7th");
    public static readonly IVFSprite DoubtPart8th = new Sprite("object_status_popup_doubt_part_8th");
    public static readonly IVFSprite DoubtPart9th = new Sprite("object_status_popup_doubt_part_9th");
    /// <summary>
    /// The end-state sprites come in Off/On pairs, one sprite name per state.
    /// </summary>
    public static readonly IVFSprite DameoEndOff = new Sprite("object_status_popup_doubt_part_dameo_off");
    public static readonly IVFSprite DameoEndOn = new Sprite("object_status_popup_doubt_part_dameo_on");
    public static readonly IVFSprite DoubtPartLine = new Sprite("object_status_popup_doubt_part_line");
    public static readonly IVFSprite LoveEndOff = new Sprite("object_status_popup_doubt_part_love_off");
    public static readonly IVFSprite LoveEndOn = new Sprite("object_status_popup_doubt_part_love_on");
    public static readonly IVFSprite SecretEndOff = new Sprite("object_status_popup_doubt_part_secret_off");
    public static readonly IVFSprite SecretEndOn = new Sprite("object_status_popup_doubt_part_secret_on");
    public static readonly IVFSprite DoubtPartSubject = new Sprite("object_status_popup_doubt_part_subject");
    public static readonly IVFSprite TrueEndOff = new Sprite("object_status_popup_doubt_part_true_off");
    public static readonly IVFSprite TrueEndOn = new Sprite("object_status_popup_doubt_part_true_on");

    // StatusPopup_LovePart_用の画像
    public static readonly IVFSprite LovePartSubject = new Sprite("object_status_popup_love_part_subject");
    /// <summary>
    /// StatusPopupLovePartBuildHelper picks the On sprite when a chapter's clear flag is set and
    /// the Off sprite when it is not.
    /// </summary>
    public static readonly IVFSprite GoodEndOff = new Sprite("object_status_popup_love_part_good_off");
    public static readonly IVFSprite GoodEndOn = new Sprite("object_status_popup_love_part_good_on");
    public static readonly IVFSprite HappyEndOff = new Sprite("object_status_popup_love_part_happy_off");
    public static readonly IVFSprite HappyEndOn = new Sprite("object_status_popup_love_part_happy_on");

}
