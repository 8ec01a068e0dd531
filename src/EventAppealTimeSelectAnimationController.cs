using UnityEngine;

/// <summary>
/// イベントの魅ためタイムの選択肢演出。1期の演出に4つ目の選択肢と
/// フィーバーの表示を加える。描画はしない。
/// </summary>
public class EventAppealTimeSelectAnimationController : AppealTimeSelectAnimationController
{
	public GameObject SelectD;
	public GameObject Genre;
	public EventAppealTimeItemController ItemController;

	/// <summary>
	/// The choices come in: the item bar's countdown starts, and a tutorial waiting at WaitNext1 goes on to Popup2_1.
	/// </summary>
	public override void PlayChoiceStart()
	{
		ItemController.StartTimer();
		if (SessionManager.EventAppealTime.TutorialFlag)
		{
			EventAppealTimeTutorialHelper.SetTutorialNumber(EventAppealTimeTutorialHelper.TutorialEventAppealTime.WaitNext1);
		}
	}

	public void PlayChoiceD()
	{
		StartCoroutine(EndEvent());
	}

	public void SetHeaderTexture(Texture texture)
	{
	}

	public void SetHFooterTexture(Texture texture)
	{
	}

	public void SetBackgroundTexture(Texture texture)
	{
	}

	public void TurnOnEffectFever3()
	{
	}

	public void TurnOnEffectFever10()
	{
	}

	public void TurnOffEffectNormal()
	{
	}
}
