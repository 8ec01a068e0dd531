using System;

using UnityEngine;

namespace LANNEZO.Core {
	/// <summary>
	/// αコントローラー
	/// </summary>
	public class VFAlphaController : MonoBehaviour {
		/// <summary>
		/// 制御対象のUIWidget
		/// </summary>
		UIWidget Widget;

		/// <summary>
		/// αを更新する関数を指定
		/// </summary>
		public Func<float?> UpdateAlpha { get; set; }

		#region MonoBehaviour

		/// <summary>
		/// 初期化
		/// </summary>
		private void Start() {
			try {
				OnStart();
			} catch (Exception e) {
				VFSettingManager.Delegate.HandleError(e);
			}
		}

		/// <summary>
		/// 更新
		/// </summary>
		private void Update() {
			try {
				OnUpdate();
			} catch (Exception e) {
				VFSettingManager.Delegate.HandleError(e);
			}
		}

		#endregion

		#region Event

		/// <summary>
		/// 初期化
		/// </summary>
		private void OnStart() {
			// The widget is looked up once. If none is present, Update never changes alpha.
			Widget = gameObject.GetComponent<UIWidget>();
		}

		/// <summary>
		/// 更新
		/// </summary>
		private void OnUpdate() {
			if (Widget == null) return;

			if (UpdateAlpha == null) return;

			// A null result leaves the current alpha untouched for this frame.
			float? alpha = UpdateAlpha();
			if (!alpha.HasValue) return;

			Widget.alpha = (float)alpha;
		}

		#endregion
	}
}
