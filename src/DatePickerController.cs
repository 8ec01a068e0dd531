using System;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 日付選択。この環境には端末の日付選択がないため、最初の Update で選ばれなかった
/// (日付以外をタップした)として Callback へ返し、終了する。
/// </summary>
public class DatePickerController : MonoBehaviour
{
	public Action<bool, VFJsonDictionary> Callback { get; set; }

	private Boolean IsFinish = false;

	public Boolean IsDestroy()
	{
		return IsFinish;
	}

	protected void Update()
	{
		if (IsFinish)
		{
			return;
		}
		IsFinish = true;
		if (Callback != null)
		{
			Callback(false, null);
		}
	}
}
