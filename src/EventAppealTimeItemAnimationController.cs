/*
 * All four Play methods start the same coroutine, so each holds IsAnimationPlaying true for half a
 * second whichever effect is asked for. Calls that overlap run their own coroutines, and the
 * earliest one to finish clears the flag.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// イベント魅ためタイムのアイテム演出。描画はせず、演出中は少しの間 IsAnimationPlaying を立てる。
/// </summary>
public class EventAppealTimeItemAnimationController : MonoBehaviour
{
	public int BasePanelDepth;

	public bool IsAnimationPlaying { get; private set; }

	public void PlayTimerEffect()
	{
		StartCoroutine(Play());
	}

	public void PlayChoiceEffect()
	{
		StartCoroutine(Play());
	}

	public void PlayFever3Effect()
	{
		StartCoroutine(Play());
	}

	public void PlayFever10Effect()
	{
		StartCoroutine(Play());
	}

	public void SwitchMaskActive(bool isActive)
	{
	}

	/// <summary>
	/// WaitForSeconds follows Time.timeScale, so with a time scale of 0 the flag stays true.
	/// </summary>
	private IEnumerator Play()
	{
		IsAnimationPlaying = true;
		yield return new WaitForSeconds(0.5f);
		IsAnimationPlaying = false;
	}
}
