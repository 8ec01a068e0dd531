/*
 * Records when the judge news was shown, then opens a web view on the judge news URL and forwards
 * the optional close callback.
 */
using System;
using UnityEngine;

public class JudgeNewsPopup : IMyPagePopup
{
	public void Create(Action afterClosePopup = null)
	{
		JudgeMypagePrefs.NewsPopupDisplayDate = TimeUtil.GetUnixTime().ToString();
		WebViewBuilder webViewBuilder = new WebViewBuilder(1)
		{
			Url = WebCgi.JudgeNews.Url
		};
		// When used in the my-page popup chain, this callback is ShowPopupInOrder; closing the
		// view then opens the next popup.
		webViewBuilder.ClosePopupAction += afterClosePopup;
		webViewBuilder.Create();
	}
}
