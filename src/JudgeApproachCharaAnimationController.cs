/*
 * Draws nothing: PlayStart waits half a second, then sends the animation end event. The image and
 * color fields are not read here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 判定のアプローチ選択のキャラ登場演出。描画はせず、少し待ってからアニメーションの
/// 終了イベントを送る。
/// </summary>
public class JudgeApproachCharaAnimationController : MonoBehaviour
{
	public List<Texture2D> CharaImageList;
	public List<Texture2D> NameImageList;
	public List<String> ColorCodeList;
	public Texture2D ThemeImage;

	public void PlayStart()
	{
		StartCoroutine(EndEvent());
	}

	private IEnumerator EndEvent()
	{
		yield return new WaitForSeconds(0.5f);
		// SendMessage reaches every component on this GameObject that has a method of that name.
		SendMessage(VFAnimationController.EndEventFunctionName);
	}
}
