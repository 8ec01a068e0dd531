/*
 * Flags the news popup as shown in session state, then has the builder create it with the close
 * callback.
 */
using UnityEngine;

public class NewsPopup : IMyPagePopup
{
	public string NewsUrl { get; set; }

	public void Create( System.Action afterClosePopup )
	{
		SessionManager.MyPage.IsNewsPopupShowed = true;
		NewsBuildHelper.Create( afterClosePopup );
	}

}
