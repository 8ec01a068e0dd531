/*
 * Each play call waits half a second, then invokes its callback: CutinCallback for the start,
 * Tutorial for the result. A null callback is skipped.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 実績画面のカットインアニメーション。描画はせず、カットインの終了と結果の終了を
/// 少し待ってから各コールバックへ知らせる。
/// </summary>
public class AchievementAnimationController : MonoBehaviour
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
	public Action Tutorial;

	public void PlayAchievementStart()
	{
		StartCoroutine(AfterPlay(CutinCallback));
	}

	public void PlayAchievementResult()
	{
		StartCoroutine(AfterPlay(Tutorial));
	}

	/// <summary>
	/// The callback is taken when play is called, so one assigned during the wait is not invoked.
	/// </summary>
	private IEnumerator AfterPlay(Action callback)
	{
		yield return new WaitForSeconds(0.5f);
		if (callback != null)
		{
			callback();
		}
	}
}
