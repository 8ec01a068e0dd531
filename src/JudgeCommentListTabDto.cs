/// <summary>
/// One tab of the comment list: a plan string and four comment slots, A to D.
/// </summary>
public class JudgeCommentListTabDto
{
    /// <summary>
    /// プラン
    /// </summary>
    public string Plan { get; set; }

    /// <summary>
    /// コメントA
    /// </summary>
    public CommentInfoDto CommentInfoA { get; set; }

    /// <summary>
    /// コメントB
    /// </summary>
    public CommentInfoDto CommentInfoB { get; set; }

    /// <summary>
    /// コメントC
    /// </summary>
    public CommentInfoDto CommentInfoC { get; set; }

    /// <summary>
    /// コメントD
    /// </summary>
    public CommentInfoDto CommentInfoD { get; set; }
}
