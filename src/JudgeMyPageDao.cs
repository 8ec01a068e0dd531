/*
 * Reads the judge my-page reply into a JudgeMypageDto holding the matching-open, logo-effect and
 * happy-hour flags, the popups to show, and the vote and forecast deadline texts. Popups come from
 * popup_display_list in SortedKeys order, and CreateMyPagePopupItem maps each child to a popup
 * object by a numeric type key. Both deadlines follow one rule: they are formatted only when the
 * date parses and is still in the future.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeMyPageDao : AbstractVFHttpConnectDicDao<JudgeMypageDto>
{
    public JudgeMyPageDao(Action<JudgeMypageDto> callback) : base(callback) { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.JudgeMypage; }
    }

	protected override bool IsShowIndicator
	{
		get { return true; }
	}

	/// <summary>
	/// The indicator is shown for this request, but this DAO returns false for hiding it, unlike
	/// JudgeMatchingDao.
	/// </summary>
	protected override bool IsHideIndicator
	{
		get { return false; }
	}

    protected override JudgeMypageDto GetResult(VFJsonDictionary result)
    {
        JudgeMypageDto myPageData = new JudgeMypageDto();
        myPageData.IsMatchingOpen = result.GetBool(JsonKey.matching_open_flag);
        // The popup list is always created, so it is empty rather than null when
        // popup_display_list is missing or empty.
        myPageData.MyPagePopupList = new List<IMyPagePopup>();
        VFJsonDictionary popupData = result.GetJsonDic(JsonKey.popup_display_list);

        if (popupData != null && popupData.Count > 0)
        {
            foreach (string key in popupData.SortedKeys)
            {
                myPageData.MyPagePopupList.Add(this.CreateMyPagePopupItem(popupData.GetJsonDic(key)));
            }
        }

        myPageData.IsEffectDisplay = result.GetBool(JsonKey.logo_effect_display_flag);
        myPageData.IsHappyHour = result.GetBool(JsonKey.happy_hour_flag);

        if (!string.IsNullOrEmpty(result.GetString(JsonKey.vote_end_date, string.Empty)))
        {
            // new DateTime() equals DateTime.MinValue, the same starting value the forecast block
            // uses. A failed TryParse also leaves MinValue, which never passes the future check.
            DateTime voteEndDate = new DateTime();
            DateTime.TryParse(result.GetString(JsonKey.vote_end_date, string.Empty), out voteEndDate);

            if (DateTime.Compare(voteEndDate, DateTime.Now) > 0)
            {
                myPageData.VoteLimitDate = new VFMessage(voteEndDate.ToString("[b]M/d"));
                myPageData.VoteLimitTime = new VFMessage(voteEndDate.ToString("[b]H時まで"));
            }
        }

        if (!string.IsNullOrEmpty(result.GetString(JsonKey.forecast_end_date, string.Empty)))
        {
            DateTime forecastEndDate = DateTime.MinValue;
            DateTime.TryParse(result.GetString(JsonKey.forecast_end_date, string.Empty), out forecastEndDate);

            if (DateTime.Compare(forecastEndDate, DateTime.Now) > 0)
            {
                myPageData.ForecastLimitDate = new VFMessage(forecastEndDate.ToString("[b]M/d"));
                myPageData.ForecastLimitTime = new VFMessage(forecastEndDate.ToString("[b]H時まで"));
            }
        }

        return myPageData;
    }
    
    private MyPageNoticeBarDto CreateMyPageNoticeBarDto(VFJsonDictionary singleNoticeBarInfo)
    {
        MyPageNoticeBarDto noticeBar = new MyPageNoticeBarDto();
        noticeBar.NoticeBarLabel = singleNoticeBarInfo.GetString(JsonKey.message);
        return noticeBar;
    }
    private IMyPagePopup CreateMyPagePopupItem(VFJsonDictionary popupItem)
    {
        // Only the first key is looked at, because both switch branches return. With no keys the
        // method returns null.
        foreach (string key in popupItem.Keys)
        {
            // The key is parsed as an integer and cast, so "1" gives PopupType.News. A non-numeric
            // key makes int.Parse throw FormatException.
            PopupType popupType = (PopupType)int.Parse(key);

            switch (popupType)
            {
                case PopupType.News:
                    return new JudgeNewsPopup();
                default:
                    // 表示しないポップアップは無視する
                    return null;
            }
        }

        return null;
    }

    private enum JsonKey
    {
        logo_effect_display_flag = 0,
        happy_hour_flag,
        message,
        popup_display_list,
        vote_end_date,
        forecast_end_date,
        matching_open_flag
    }

    private enum PopupType
    {
        News = 1,
    }
}
