using LANNEZO.Core;
/// <summary>
/// Holds display-ready values for one horse; Grade is already text, so no grade ranking is possible
/// from this record.
/// </summary>
public class GetGradeDto
{
    /// <summary>
    /// タッチして戻って来た時に取りやすいようにこのIDも入れておく
    /// </summary>
    public int CharaId { get; set; }

    /// <summary>
    /// プロフィール画像
    /// </summary>
    public IVFTexture CharaIcon { get; set; }

    /// <summary>
    /// キャラクター名
    /// </summary>
    public string CharaName { get; set; }

    /// <summary>
    /// 格：Textだけで入れておく
    /// </summary>
    public IVFMessage Grade { get; set; }

    /// <summary>
    /// 一番格が高い馬が1頭のみの場合
    /// </summary>
    public bool IsBestMatch { get; set; }
}
