using System.Collections.Generic;

/// <summary>
/// What the event my page shows: the popup queue, the notice bar and the flick banners.
/// </summary>
public class EventMyPageDto
{
	public IList<IMyPagePopup> MyPagePopupList { get; set; }
	public bool IsAppealTimeRelease { get; set; }
	public List<MyPageNoticeBarDto> NoticeBarDtoList { get; set; }
	public List<MyPageFlickBannerDto> FlickBannerDtoList { get; set; }
}
