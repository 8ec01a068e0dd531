/// <summary>
/// Carries one story map event's id, open and condition flags, thumbnail file name and reject popup
/// data.
/// </summary>
public class StoryMapEventDto
{
    public int EventId { get; set; }
    public bool IsOpen { get; set; }
    public string ThumbNailFileName { get; set; }
    public bool IsReachingEventCondition { get; set; }
    
    public EventRejectPopupDto EventRejectPopupDto { get; set; }
}
