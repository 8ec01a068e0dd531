/*
 * PlayStart has an empty body, so calling it changes nothing, not even Balloon.
 */
using UnityEngine;

/// <summary>
/// マイページの浮気探偵判定開催の吹き出し演出。描画はしない。
/// </summary>
public class MypageJudgeNoticeAnimationController : MonoBehaviour
{
	public GameObject Balloon;

	public void PlayStart()
	{
	}
}
