using System.Collections.Generic;

/// <summary>
/// Comment lists are keyed by story, then by sheet number, matching CommentSheetNumber in each
/// comment.
/// </summary>
public class JudgeStorySession
{
    /// <summary>
    /// Storyのコメントのリスト
    /// </summary>
    public IDictionary<int, IDictionary<int, IList<JudgeCommentDto>>> JudgeCommentList { get; set; }

    /// <summary>
    /// レースSheet毎ののコメントのリスト
    /// </summary>
    public IDictionary<int, IList<JudgeCommentDto>> JudgeCommentListSheet { get; set; }

    /// <summary>
    /// 現在再生中のコメントのリスト
    /// </summary>
    public List<JudgeCommentDto> CurrentJudgeCommentList { get; set; }

    /// <summary>
    /// 現在再生中のコメントで読み込んだLuaスクリプトのファイル名
    /// </summary>
    public string JudgeCommentEffectScriptFileName { get; set; }

    /// <summary>
    /// Storyを自動再生するか。サウンドを再生できない場合はfalseを入れて再生させない。
    /// </summary>
    public bool IsCommentStoryAutoFromWeb { get; set; }

    /// <summary>
    /// コメント表示するかどうかのフラグ
    /// </summary>
    public bool IsJudgeStoryCommentDisplay { get; set; }
}
