/*
 * PlaySlide draws nothing: it starts a coroutine that waits half a second, then sends the
 * animation end event message to this object.
 */
using System.Collections;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// マイページのスライド演出。描画はせず、少し待ってからアニメーションの終了イベントを送る。
/// </summary>
public class MypageAnimationController : MonoBehaviour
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
