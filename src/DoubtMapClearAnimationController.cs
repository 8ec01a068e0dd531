/*
 * PlayNormal and PlayShort act alike: each waits half a second, then sends the framework end-event
 * message to this GameObject. SetPanelDepth changes nothing.
 */
using System.Collections;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// ストーリーマップの駒のクリア演出。描画はせず、少し待ってからアニメーションの終了イベントを送る。
/// </summary>
public class DoubtMapClearAnimationController : MonoBehaviour
{
	public void SetPanelDepth(int depth)
	{
	}

	public void PlayNormal()
	{
		StartCoroutine(EndEvent());
	}

	public void PlayShort()
	{
		StartCoroutine(EndEvent());
	}

	private IEnumerator EndEvent()
	{
		yield return new WaitForSeconds(0.5f);
		SendMessage(VFAnimationController.EndEventFunctionName);
	}
}
