using System;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 日付選択。Start で端末の日付選択ダイアログをプラグインから開き、その答え (result と year, month, day の JSON) を
/// Callback へ返して終了する。日付以外をタップして閉じた答えは result が false。
/// </summary>
public class DatePickerController : MonoBehaviour
{
	public Action<bool, VFJsonDictionary> Callback { get; set; }

	private Boolean IsFinish = false;

	enum JsonKey { result }

	public Boolean IsDestroy()
	{
		return IsFinish;
	}

	protected void Start()
	{
		// The plugin answers through UnitySendMessage to this GameObject's PluginCallback.
		using (AndroidJavaClass plugin = new AndroidJavaClass("com.ixderix.datepicker.DatePickerPlugin"))
		{
			plugin.CallStatic("show", gameObject.name, "PluginCallback");
		}
	}

	public void PluginCallback(String json)
	{
		VFJsonDictionary dic = new VFJsonDictionary(json);
		if (Callback != null)
		{
			Callback(dic.GetBool(JsonKey.result, false), dic);
		}
		IsFinish = true;
	}
}
