/*
 * Each of the three choice plays starts its own coroutine. It waits half a second and then sends
 * the framework's end-event message to this GameObject. PlayChoiceStart is virtual and sends
 * nothing. The season-two subclass inherits all of this unchanged.
 */
using System.Collections;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 魅ためタイムの選択肢演出。描画はせず、選んだ選択肢の演出の後に
/// アニメーションの終了イベントを送る。
/// </summary>
public class AppealTimeSelectAnimationController : MonoBehaviour
{
	public GameObject Balloon;
	public GameObject Chara;
	public GameObject SelectA;
	public GameObject SelectB;
	public GameObject SelectC;
	public int BasePanelDepth;
	public int SelectButtonPanelDepth;
	public int FooterPanelDepth;

	public virtual void PlayChoiceStart()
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

	protected IEnumerator EndEvent()
	{
		yield return new WaitForSeconds(0.5f);
		SendMessage(VFAnimationController.EndEventFunctionName);
	}
}
