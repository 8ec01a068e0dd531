/// <summary>
/// Size of a judge comment; the value is the size column of m_judge_comment, kept as read.
/// </summary>
public enum JudgeCommentLargeType
{
	Normal = 1,
	Large = 2,
}
