/*****************************************
 * @file            TicketHelper.cs
 * @brief           TicketHelperのクラスファイル
 *****************************************/


/// <summary>
/// チケットヘルパークラス
/// </summary>
public class TicketHelper {

	/// <summary>
	/// チケット消費フラグ判定
	/// </summary>
	/// <returns>チケット消費するならtrue</returns>
    public static bool CheckTicketNeeded()
    {
        // True only when the story needs a ticket and none has been used for it yet.
        if (SessionManager.Story.TicketNeedFlag && !SessionManager.Story.TicketUseFlag)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// チケット所持数判定
	/// </summary>
	/// <returns>チケットがあるならtrue</returns>
	public static bool CheckTicketEnough()
	{
		// Either a daily free ticket or a regular ticket is enough.
		if (SessionManager.UserStatus.DailyFreeTicket > 0 ||
			SessionManager.UserStatus.TicketCount > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// ストーリー用のチケットを使用する
	/// </summary>
	public static void UseTicketForStory()
	{
		// Runs when the DAO call returns; the header is refreshed first so ticket counts are
		// current whatever the result.
		UseTicketDao useTicketDao = new UseTicketDao((bool updateInfo) => {
				HeaderBuildHelper.Update();
				// TicketUseFlag tells whether the ticket was used; it decides between starting
				// playback and showing the failure popup.
				if (SessionManager.Story.TicketUseFlag)
				{
					AfterTicketUsed();
				}
				else
				{
					PopupBuildHelper.CreateCommonOKPopup(Message.UseTicketFailed, null,
						() => { 
							// Closing the failure popup returns to the Start scene.
							Scene.Start.Move();
						}, PopUpAtlas.CommonMaskBackground);
				}
			});
		useTicketDao.Execute();
	}

	/// <summary>
	/// チケット消費後にシーン再生の通信が成功した場合の処理
	/// シーン再生後にお知らせポップアップが表示しておらず、
	/// ストーリー終了後にお知らせが表示される場合再生開始時の処理
	/// </summary>
	public static void AfterTicketUsed()
    {
        // A null or empty benefit list skips the campaign benefit scene.
        if (SessionManager.Story.BenefitGetPopupList != null &&
            SessionManager.Story.BenefitGetPopupList.Count != 0)
        {
            // Pending campaign benefit popups are shown in their own scene instead of starting the
            // story here.
            Scene.CampaignBenefitGet.Move();
        }
        else
        {
            // With no benefits to show, the story plays at once.
            StoryManager.PlayStory();
        }
    }
}
