/*
 * Holds two panel depths; the Good and Excellent result plays both return without changing the
 * character or letter passed in.
 */
using UnityEngine;

/// <summary>
/// 2期の魅ためタイムの結果演出。描画はしない。
/// </summary>
public class DoubtTwoAppealTimeResultAnimationController : MonoBehaviour
{
	public int BasePanelDepth;
	public int MaskPanelDepth;

	public void PlayResultGood(GameObject character, GameObject letter)
	{
	}

	public void PlayResultExcellent(GameObject character, GameObject letter)
	{
	}
}
