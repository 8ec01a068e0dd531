/*
 * Exposes four public GameObject fields; PlayAchievementResult returns at once without touching
 * any of them.
 */
using UnityEngine;

/// <summary>
/// イベントの実績画面のアニメーション。描画はしない。
/// </summary>
public class EventAchievementAnimationController : MonoBehaviour
{
	public GameObject Rank;
	public GameObject Pattern;
	public GameObject EndDetailButton;
	public GameObject EndSelectButton;

	public void PlayAchievementResult()
	{
	}
}
