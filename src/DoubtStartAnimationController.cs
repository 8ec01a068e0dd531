/*
 * PlayStart returns at once and sends no end event or callback.
 */
using UnityEngine;

/// <summary>
/// 疑惑開始の演出。上下の帯を受け取るだけで、描画はしない。
/// </summary>
public class DoubtStartAnimationController : MonoBehaviour
{
	public GameObject ObjectUp;
	public GameObject ObjectLow;

	public void PlayStart()
	{
	}
}
