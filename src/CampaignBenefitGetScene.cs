/*
 * Shows the queued benefit popups one at a time, skipping null entries. Each popup receives
 * ShowPopupInOrder as its callback, which moves on to the next entry. Once the list is used up,
 * the story resumes.
 */
using LANNEZO.Core;

public class CampaignBenefitGetScene : AbstractVFScene
{
    private int PopupIndex;
    public override void Init()
    {
        PopupIndex = 0;
        ShowPopupInOrder();
    }

    /// <summary>
    /// PopupIndex is advanced after Create receives the callback, so the next call through that
    /// callback reads the following entry.
    /// </summary>
    private void ShowPopupInOrder()
    {
        //全てのポップアップが終了した時
        if (SessionManager.Story.BenefitGetPopupList.Count < PopupIndex +1 )
        {
            StoryManager.PlayStory();
            return;
        }

        //今回表示するポップアップが空だった時
        if (SessionManager.Story.BenefitGetPopupList[PopupIndex] == null)
        {
            //次へ
            PopupIndex++;
            ShowPopupInOrder();
            return;
        }

        //ポップアップ表示
        SessionManager.Story.BenefitGetPopupList[PopupIndex].Create(ShowPopupInOrder);

        //次の処理へ
        PopupIndex++;
    }
}
