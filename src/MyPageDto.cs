/*
 * Holds the data the MyPage screen is built from: flags named as coming from the web, notice bar
 * and flick banner lists, popups to show, a web view URL, balloon texts and images for the event
 * and judge terms, and an event reject popup.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class MyPageDto
{
    public bool SaveSlotFlagFromWeb { get; set; }
    public List<MyPageNoticeBarDto> NoticeBarDtoList { get; set; }
    public List<MyPageFlickBannerDto> FlickBannerDtoList { get; set; }
    public bool AppealTimeReleaseFlagFromWeb { get; set; }
    public bool StoryMapBadgeDisplayFlagFromWeb { get; set; }
    public IList<IMyPagePopup> MyPagePopupList { get; set; }
    public string WebViewUrl { get; set; }
    public string EventTermNoticeBalloonText { get; set; }
    public IVFTexture EventTermNoticeBalloonImageFile { get; set; }
    public string JudgeTermNoticeBalloonText { get; set; }
    public IVFTexture JudgeTermNoticeBalloonImageFile { get; set; }
    public EventRejectPopupDto EventRejectPopupDto { get; set; }
}
