/*
 * Calls OnUpdate once per frame when set; an exception goes to the site's HandleError instead of
 * escaping Update.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Runs a builder's per-frame callbacks.
	/// </summary>
	public class VFUpdateController : MonoBehaviour
	{
		public Action OnUpdate { get; set; }

		private void Update()
		{
			try {
				if (OnUpdate != null) {
					OnUpdate();
				}
			} catch (Exception e) {
				VFSettingManager.Delegate.HandleError(e);
			}
		}
	}
}
