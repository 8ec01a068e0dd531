/*
 * Relays an animation event named EndEvent to the OnAnimationEnd action, doing nothing when none
 * is set and passing thrown errors to the shared handler.
 */
using System;

using UnityEngine;

namespace LANNEZO.Core {
	/// <summary>
	/// アニメーションコントローラー
	/// </summary>
	public class VFAnimationController : MonoBehaviour {
		public const String EndEventFunctionName = "EndEvent";

		public Action OnAnimationEnd { get; set; }

		private void EndEvent() {
			try {
				if (OnAnimationEnd == null) {
					return;
				}
				OnAnimationEnd();
			} catch (Exception exception) {
				VFSettingManager.Delegate.HandleError(exception);
			}
		}
	}
}
