/// <summary>
/// Screen kind of the story SNS.
/// </summary>
public enum StorySnsType
{
	Timeline,
	TimelineLink,
	Profile,
	Comment,
	FriendWall,
}
