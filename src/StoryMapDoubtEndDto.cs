/*
 * Holds the data for one end of an entry, which the end card builder reads. IsPurchased decides
 * between starting StoryId and buying the end. Price drives the coin check. IsAvailable sets the
 * button's enabled state and label colour. EpilogueRateId is stored in session state before
 * confirmation.
 */
using LANNEZO.Core;

/// <summary>
/// エンドカード構築ヘルパー用情報
/// </summary>
public class StoryMapDoubtEndDto
{
    #region Constructor

    public StoryMapDoubtEndDto()
    {

    }

    #endregion

    #region Property

    /// <summary>Ep補正値ID</summary>
    public int EpilogueRateId { get; set; }

    /// <summary>Epの種類</summary>
    public EpilogueType EpilogueType { get; set; }

    /// <summary>物語ID</summary>
    public int StoryId { get; set; }

    /// <summary>概略</summary>
    public IVFTexture Summary { get; set; }

    /// <summary>エンド名</summary>
    public string EndName { get; set; }

    /// <summary>エンドボタン</summary>
    public IVFSprite Button { get; set; }

    /// <summary>エンドボタンのメッセージ</summary>
    public IVFMessage ButtonLabel { get; set; }

    /// <summary>エンドが入手可能かどうか</summary>
    public bool IsAvailable { get; set; }

    /// <summary>エンドを読んでいるかどうか</summary>
    public bool IsPurchased { get; set; }

    /// <summary>エンドの値段</summary>
    public int Price { get; set; }

    #endregion
}
