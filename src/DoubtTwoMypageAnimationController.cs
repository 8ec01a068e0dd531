/*
 * PlaySlide starts a coroutine that waits half a second and then sends the framework end-event
 * message to this GameObject's components.
 */
using System.Collections;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 2期のマイページのスライド演出。描画はせず、少し待ってからアニメーションの終了イベントを送る。
/// </summary>
public class DoubtTwoMypageAnimationController : MonoBehaviour
{
	public GameObject BasePanel;
	public GameObject PatternPanel;

	public void PlaySlide()
	{
		StartCoroutine(EndEvent());
	}

	private IEnumerator EndEvent()
	{
		yield return new WaitForSeconds(0.5f);
		SendMessage(VFAnimationController.EndEventFunctionName);
	}
}
