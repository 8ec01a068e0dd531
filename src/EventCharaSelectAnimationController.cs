/*
 * Offers three entry-effect methods that take the icons, target and button; each returns without
 * changing them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベントの容疑者選択画面の登場演出。描画はしない。
/// </summary>
public class EventCharaSelectAnimationController : MonoBehaviour
{
	public void PlayIcon(List<GameObject> iconList)
	{
	}

	public void PlayTarget(GameObject target, GameObject text)
	{
	}

	public void Play(GameObject button)
	{
	}
}
