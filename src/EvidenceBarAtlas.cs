/*
 * Describes one atlas named "EvidenceBarAtlas" for the evidence screen. It is loaded from
 * ResourceDirectory.EvidenceBarAtlas, and its sprites are exposed as static fields that other code
 * reads. Each sprite field is built through the nested Sprite class, which binds it to the single
 * shared ResourceAtlas instance by name.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 証拠画面用アトラス
/// </summary>
public class EvidenceBarAtlas : AbstractVFResourceAtlas
{
    #region Public Const Field

    /// <summary>
    /// アトラス名
    /// </summary>
    private const string AtlasName = "EvidenceBarAtlas";
    #endregion

    #region Singleton

    /// <summary>
    /// アトラスサーバー
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new EvidenceBarAtlas();
    #endregion

    #region Sprite
    /// <summary>
    /// 背景
    /// </summary>
    public static readonly IVFSprite Background = new Sprite("bg_evidencebar_tiled");

    /// <summary>
    /// ヒント背景
    /// </summary>
    public static readonly IVFSprite HintBackground = new Sprite("bg_black_base_slice");

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    public static readonly IVFSprite SnsCloseButton = new Sprite("button_storysns_close");

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    public static readonly IVFSprite SeekCloseButton = new Sprite("button_seek_close");

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    public static readonly IVFSprite DoubtTwoSeekCloseButton = new Sprite("d2_button_seek_close");

    /// <summary>
    /// アイコン(未取得用)
    /// </summary>
    public static readonly IVFSprite UngetIcon = new Sprite("object_evidencebar_unget_icon");

    /// <summary>
    /// シークライン
    /// </summary>
    public static readonly IVFSprite Line = new Sprite("object_evidencebar_line_slice");
    #endregion

    #region Properties

    /// <summary>
    /// Gives the base class the constant atlas name, so the name lives in one place.
    /// </summary>
    protected override string Name
    {
        get { return AtlasName; }
    }

    /// <summary>
    /// Tells the base class which local resource directory holds this atlas.
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.EvidenceBarAtlas; }
    }
    #endregion

    #region Class

    /// <summary>
    /// Every instance passes the shared ResourceAtlas to the base constructor. Static initializers
    /// run in textual order, so ResourceAtlas must stay declared above the sprite fields, or those
    /// fields would be built with null.
    /// </summary>
    private class Sprite : VFSprite
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">スプライト名</param>
        public Sprite(string name)
            : base(EvidenceBarAtlas.ResourceAtlas, name) { }
    }
    #endregion
}
