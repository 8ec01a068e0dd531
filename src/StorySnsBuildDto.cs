using System.Collections.Generic;

/// <summary>
/// What one story SNS screen shows. Only the parts of the current screen type are set; the rest
/// stay null.
/// </summary>
public class StorySnsBuildDto
{
	public StorySnsTimelineDto Timeline { get; set; }
	public IList<StorySnsPostDto> PostList { get; set; }
	public IList<StorySnsCommentDto> CommentList { get; set; }
	public IList<StorySnsTimelineLinkDto> TimelineLinkList { get; set; }
	public IList<StorySnsProfileDto> ProfileList { get; set; }
}
