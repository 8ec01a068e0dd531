/*
 * PlayAchievementStart waits half a second, then invokes CutinCallback if it is set. The field is
 * read after the wait, so a callback assigned meanwhile still runs. Each start call runs its own
 * timer, so two calls invoke it twice. PlayAchievementResult does nothing.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 2期の実績画面のカットインアニメーション。描画はせず、カットインの終了を少し待ってから
/// CutinCallback へ知らせる。
/// </summary>
public class DoubtTwoAchievementAnimationController : MonoBehaviour
{
	public GameObject PopupBase;
	public GameObject EndDetailButton;
	public GameObject EndSelectButton;
	public GameObject DoubtNumber;
	public GameObject DoubtMiss;
	public GameObject DoubtMilume;
	public GameObject EarlyBonusMilume;
	public GameObject AppliBonusMilume;
	public GameObject Rank;
	public GameObject Pattern;

	public Action CutinCallback;

	public void PlayAchievementStart()
	{
		StartCoroutine(AfterCutin());
	}

	public void PlayAchievementResult()
	{
	}

	private IEnumerator AfterCutin()
	{
		yield return new WaitForSeconds(0.5f);
		if (CutinCallback != null)
		{
			CutinCallback();
		}
	}
}
