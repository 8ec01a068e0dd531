/*
 * Tracks a single stored loading panel. Show asks the configured builder to create it and keeps
 * the object passed to the callback. Hide destroys it and clears the reference.
 */
using UnityEngine;

namespace LANNEZO.Core
{
	public static class VFLoadingIndicator
	{
		#region Public Function
		public static bool IsDisplay {
			get {
				return Panel != null;
			}
		}

		public static void Show()
		{
			if (Panel != null) {
				return;
			}
			IVFPanelBuilder builder = VFSettingManager.Builder.LoadingIndicator;
			if (builder == null) {
				return;
			}
			// Panel is assigned only when the builder calls back, so IsDisplay stays false until
			// then and another Show in that gap calls Create again.
			builder.Create((gameObject) => {
				Panel = gameObject;
			});
		}

		public static void Hide() 
		{
			if (Panel == null) {
				return;
			}
			GameObject.Destroy(Panel);
			Panel = null;
		}
		#endregion
		
		private static GameObject Panel = null;
	}
}
