/*
 * Shows an announcement web page as a popup. Create stamps the current Unix time, as a string,
 * into the preference slot for AnnouncementId, turns the back key off and builds the web view on
 * AnnouncementUrl; destroying the view turns the back key on again, then calls the caller's close
 * action.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class AnnouncementPopup : IMyPagePopup
{
	private enum Depth
	{
		Mask,
		Background,
		CloseButton
	}

	public int AnnouncementId { get; set; }

	public string AnnouncementUrl { get; set; }

	public void Create(Action afterClosePopup)
	{
		// Ids other than 1 to 3 stamp nothing but still open the popup.
		switch (this.AnnouncementId)
		{
		case 1:
			MyPagePrefs.ShowedAnnouncementPopup1DateAndTime = TimeUtil.GetUnixTime().ToString();
			break;
		case 2:
			MyPagePrefs.ShowedAnnouncementPopup2DateAndTime = TimeUtil.GetUnixTime().ToString();
			break;
		case 3:
			MyPagePrefs.ShowedAnnouncementPopup3DateAndTime = TimeUtil.GetUnixTime().ToString();
			break;
		}
		VFSceneManager.IsBackKeyEnabled = false;
		this.CreatePanel(afterClosePopup).Create(null);
	}

	private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
	{
		WebViewBuilder webViewBuilder = new WebViewBuilder(0);
		webViewBuilder.Url = this.AnnouncementUrl;
		// Keeps any existing AfterDestroy handler and appends the back-key switch and afterClosePopup after it.
		webViewBuilder.AfterDestroy += () => VFSceneManager.IsBackKeyEnabled = true;
		webViewBuilder.AfterDestroy += afterClosePopup;
		return webViewBuilder;
	}
}
