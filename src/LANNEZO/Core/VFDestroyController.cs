using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Destroys its object on the first frame IsDestroy answers true, then runs AfterDestroy.
	/// </summary>
	public class VFDestroyController : MonoBehaviour
	{
		public Func<bool> IsDestroy { get; set; }
		public Action AfterDestroy { get; set; }

		private bool IsDestroyed;

		private void Update()
		{
			try {
				if (IsDestroyed || IsDestroy == null || !IsDestroy()) {
					return;
				}
				IsDestroyed = true;
				Destroy(gameObject);
				if (AfterDestroy != null) {
					AfterDestroy();
				}
			} catch (Exception e) {
				VFSettingManager.Delegate.HandleError(e);
			}
		}
	}
}
