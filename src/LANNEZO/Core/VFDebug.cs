using System.Diagnostics;

namespace LANNEZO.Core
{
	/// <summary>
	/// Debug logging, written only when the site's config is in debug mode.
	/// </summary>
	public static class VFDebug
	{
		private static bool IsDebug
		{
			get { return VFSettingManager.Config != null && VFSettingManager.Config.IsDebug; }
		}

		/// <summary>
		/// Logs the values joined, e.g. ("Button Click : ", "OK") gives "Button Click : OK".
		/// </summary>
		public static void Log(params object[] values)
		{
			if (!IsDebug) {
				return;
			}
			UnityEngine.Debug.Log(string.Concat(values));
		}

		public static void LogMethodStart()
		{
			if (!IsDebug) {
				return;
			}
			UnityEngine.Debug.Log("Start " + CallerName());
		}

		public static void LogMethodEnd()
		{
			if (!IsDebug) {
				return;
			}
			UnityEngine.Debug.Log("End " + CallerName());
		}

		private static string CallerName()
		{
			var method = new StackFrame(2).GetMethod();
			return method == null ? string.Empty : method.DeclaringType.Name + "." + method.Name;
		}
	}
}
