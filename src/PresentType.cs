/// <summary>
/// Kind of a campaign present; the value is present_type, kept as read.
/// </summary>
public enum PresentType
{
}
