/// <summary>
/// Judge comment kind; the value is comment_type.
/// </summary>
public enum CommentType
{
	Good = 1,
	Bad = 2,
}
