/*
 * PlayLevelUp writes AfterText straight into the UILabel on LvBeforeLabel, and LabelBeforeRoot
 * creates its child container on first read.
 */
using System;
using UnityEngine;

/// <summary>
/// 男図鑑のレベルアップ演出。描画はせず、レベルの表示を上がった後の値にする。
/// </summary>
public class OtokoZukanAnimationController : MonoBehaviour
{
	public GameObject LvBeforeLabel;
	public String AfterText;

	private GameObject labelBeforeRoot;

	/// <summary>
	/// 上がる前のレベルのラベルを置く場所。
	/// </summary>
	public GameObject LabelBeforeRoot
	{
		get
		{
			// Unity's null check is also true for a destroyed object, so a destroyed root is made
			// again.
			if (labelBeforeRoot == null)
			{
				labelBeforeRoot = new GameObject("LabelBeforeRoot");
				labelBeforeRoot.transform.parent = transform;
			}
			return labelBeforeRoot;
		}
	}

	public void PlayLevelUp()
	{
		LvBeforeLabel.GetComponent<UILabel>().text = AfterText;
	}
}
