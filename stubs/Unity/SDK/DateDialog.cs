// Stand-in for the device's date dialog, which the date picker plugin's show(objectName, methodName) opens (AndroidJavaClass
// PluginClass, CallStatic): it stays open until a date is picked in it (Pick, the Player's `date`), then answers
// {"result":true,"year":Y,"month":M,"day":D} to the GameObject and method it was given, as the native plugin does through
// UnitySendMessage.
using System;

namespace UnityEngine
{
	public static class DateDialog
	{
		internal const string PluginClass = "com.ixderix.datepicker.DatePickerPlugin";

		static string[] answerTo;

		internal static void Open(string objectName, string methodName)
		{
			Debug.Log("Date dialog: open");
			answerTo = new[] { objectName, methodName };
		}

		// Picks the date in the open dialog, which closes; false when no dialog is open.
		public static bool Pick(DateTime date)
		{
			if (answerTo == null) return false;
			UnitySendMessage.Send(answerTo[0], answerTo[1], "{\"result\":true,\"year\":" + date.Year + ",\"month\":" + date.Month + ",\"day\":" + date.Day + "}");
			answerTo = null;
			return true;
		}
	}
}
