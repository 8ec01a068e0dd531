/*
 * A MonoBehaviour that draws nothing: PlayBackwards starts a coroutine that holds
 * IsAnimationPlaying true for half a second, so callers can poll the flag to wait.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 2期のストーリーマップのプロローグの見出し演出。描画はせず、逆再生は少しの間
/// IsAnimationPlaying を立てるだけ。
/// </summary>
public class DoubtTwoStoryMapPrologueCuspAnimationController : MonoBehaviour
{
	public bool IsAnimationPlaying { get; private set; }

	public void PlayBackwards()
	{
		StartCoroutine(Play());
	}

	private IEnumerator Play()
	{
		IsAnimationPlaying = true;
		yield return new WaitForSeconds(0.5f);
		IsAnimationPlaying = false;
	}
}
