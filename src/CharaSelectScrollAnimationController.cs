/*
 * Takes the objects for the four entry animations of the scrolling select screen; every method
 * returns at once without changing them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 容疑者選択画面の登場演出。描画はしない。
/// </summary>
public class CharaSelectScrollAnimationController : MonoBehaviour
{
	public void PlayHeroin(GameObject heroin, GameObject whoIsDoubt)
	{
	}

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
