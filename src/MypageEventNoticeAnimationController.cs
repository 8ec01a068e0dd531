/*
 * Holds a Balloon reference; calling PlayStart has no effect.
 */
using UnityEngine;

/// <summary>
/// マイページのイベント開催の吹き出し演出。描画はしない。
/// </summary>
public class MypageEventNoticeAnimationController : MonoBehaviour
{
	public GameObject Balloon;

	public void PlayStart()
	{
	}
}
