/// <summary>
/// コメント全体情報
/// </summary>
public class JudgeCommentDto
{
    /// <summary>
    /// コメント文
    /// </summary>
    public string CommentSentence { get; set; }

    /// <summary>
    /// プロフィール画像Path
    /// </summary>
    public string CommentProfile { get; set; }

    /// <summary>
    /// コメント位置x座標
    /// </summary>
    public float CommentPositionX { get; set; }

    /// <summary>
    /// コメント位置y座標
    /// </summary>
    public float CommentPositionY { get; set; }

    /// <summary>
    /// 時間軸の大きさ
    /// </summary>
    public JudgeCommentLargeType CommentLargeScale { get; set; }

    /// <summary>
    /// パラパラ漫画の内容番号
    /// </summary>
    public int CommentSheetNumber { get; set; }

    /// <summary>
    /// パラパラ漫画の行番号
    /// </summary>
    public int CommentLineNumber { get; set; }

    /// <summary>
    /// コメント表示時間 （コメント定義ファイルの数値は秒）
    /// </summary>
    public float CommentDisplayTime { get; set; }

    /// <summary>
    /// コメントID
    /// </summary>
    public int CommentId { get; set; }

    /// <summary>
    /// コメントタイプ
    /// </summary>
    public CommentType CommentType { get; set; }
}
