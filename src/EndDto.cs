using LANNEZO.Core;

/// <summary>
/// 終章ボタンDto
/// </summary>
public class EndDto
{
    /// <summary>
    /// 終章ID
    /// </summary>
    public int StoryId { get; set; }
    /// <summary>
    /// 終章名
    /// </summary>
    public string EndName { get; set; }
    /// <summary>
    /// ボタン画像
    /// </summary>
    public IVFTexture ButtonImage { get; set; }
    /// <summary>
    /// 説明画像
    /// </summary>
    public IVFTexture EndExplainImage { get; set; }
    /// <summary>
    /// 解放済みか
    /// </summary>
    public bool IsRelease { get; set; }
    /// <summary>
    /// クリア済みか
    /// </summary>
    public bool IsClear { get; set; }
}

/// <summary>
/// 終章選択DTO
/// </summary>
public class EndSelectDto
{
    /// <summary>
    /// 上部タイトル画像
    /// </summary>
    public IVFTexture TopImage { get; set; }
    /// <summary>
    /// 説明画像
    /// </summary>
    public IVFTexture ExplainImage { get; set; }
    /// <summary>
    /// 終章情報リスト
    /// </summary>
    public System.Collections.Generic.IList<EndDto> EndList { get; set; }
}
