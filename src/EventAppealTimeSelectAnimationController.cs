using System.Collections;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 魅ためタイムの選択肢演出。描画はせず、選んだ選択肢の演出の後に
/// アニメーションの終了イベントを送る。
/// </summary>
public class EventAppealTimeSelectAnimationController : MonoBehaviour
{
	public GameObject Balloon;
	public GameObject Chara;
	public GameObject SelectA;
	public GameObject SelectB;
	public GameObject SelectC;
	public GameObject SelectD;
	public GameObject Genre;
	public EventAppealTimeItemController ItemController;
	public int BasePanelDepth;
	public int SelectButtonPanelDepth;
	public int FooterPanelDepth;

	public void PlayChoiceStart()
	{
	}

	public void PlayChoiceA()
	{
		StartCoroutine(EndEvent());
	}

	public void PlayChoiceB()
	{
		StartCoroutine(EndEvent());
	}

	public void PlayChoiceC()
	{
		StartCoroutine(EndEvent());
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

	private IEnumerator EndEvent()
	{
		yield return new WaitForSeconds(0.5f);
		SendMessage(VFAnimationController.EndEventFunctionName);
	}
}
