/*
 * Wires a UIButton on the same GameObject to the click action and enable check held in a
 * VFButtonBuilder. Awake and Start both fetch the button and hook Click, and every frame IsEnabled
 * is read again to update the button. A click plays the builder's sound effect and runs its
 * action. Before that it sets a static flag that blocks clicks on every instance and shows a mask
 * panel over the drawing area. A coroutine clears the flag 0.2 seconds later, which also lets the
 * mask go.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Object = UnityEngine.Object;

namespace LANNEZO.Core {
	/// <summary>
	/// ボタンコントローラー
	/// </summary>
	public class VFButtonController : MonoBehaviour {
		/// <summary>
		/// Seconds that IsInhibit stays set after a click, waited out in EnableEvent.
		/// </summary>
		private const Single ButtonInhibitTime = 0.2f;

		/// <summary>
		/// ボタンビルダー
		/// </summary>
		public VFButtonBuilder ButtonBuilder { get; set; }

		/// <summary>
		/// UIButton
		/// </summary>
		private UIButton uiButton;
		/// <summary>
		/// クリック中かどうか
		/// </summary>
		public static Boolean IsInhibit;

		#region MonoBehaviour

		/// <summary>
		/// 初期化
		/// </summary>
		private void Awake() {
			try {
				OnAwake();
			} catch (Exception e) {
				VFSettingManager.Delegate.HandleError(e);
			}
		}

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
		private void OnAwake() {
			uiButton = gameObject.GetComponent<UIButton>();
			if (uiButton != null) {
				CheckEnabled();
				// EventDelegate.Set replaces the onClick list, so running this in both Awake and
				// Start still leaves Click registered once.
				EventDelegate.Set(uiButton.onClick, Click);
			}
		}
		/// <summary>
		/// 初期化
		/// </summary>
		private void OnStart() {
			uiButton = gameObject.GetComponent<UIButton>();
			if (uiButton != null) {
				CheckEnabled();
				EventDelegate.Set(uiButton.onClick, Click);
			}
		}
		/// <summary>
		/// フレーム更新
		/// </summary>
		private void OnUpdate() {
			// Polled each frame so the button follows changes in IsEnabled without any
			// notification.
			CheckEnabled();
		}

		/// <summary>
		/// ボタンクリック
		/// </summary>
		private void Click() {
			try {
				// These returns come before the flag is set, so a button with no action never
				// blocks other buttons.
				if (ButtonBuilder == null || ButtonBuilder.OnClick == null) return;
				if (IsInhibit) return;

				// The flag is static, so this blocks clicks on every button at once.
				IsInhibit = true;
				// The coroutine runs on the scene controller rather than on this component, so the
				// flag still clears if OnClick destroys or disables this button. Because it is
				// already started, the flag also clears when OnClick throws.
				VFSceneManager.SceneController.StartCoroutine(EnableEvent());

				VFDebug.Log("Button Click : ", ButtonBuilder.Name);

				//クリック直後はパネルを止める
				var maskPanel = CreateMaskPanel();
				maskPanel.Create();

				//se再生
				if (ButtonBuilder.SE != null) {
					ButtonBuilder.SE.Play();
				}

				//アクション
				ButtonBuilder.OnClick();
			} catch (Exception e) {
				VFSettingManager.Delegate.HandleError(e);
			}
		}

		#endregion

		#region Method

		/// <summary>
		/// ボタンの有効を確認
		/// </summary>
		private void CheckEnabled() {
			if (ButtonBuilder == null || ButtonBuilder.IsEnabled == null) return;

			var isEnabled = ButtonBuilder.IsEnabled();
			// The button is written only on a change, since this runs every frame.
			if (uiButton != null && uiButton.isEnabled != isEnabled) {
				uiButton.isEnabled = isEnabled;
			}
		}

		#endregion

		#region Create

		/// <summary>
		/// クリック直後に操作を不可とするためのパネルを生成
		/// </summary>
		/// <returns></returns>
		private VFPanelBuilder CreateMaskPanel() {
			var maskPanel = new VFPanelBuilder(null);
			maskPanel.Name = "DisplayLockMask";
			// A very high depth places the mask above other panels.
			maskPanel.Depth = 2147483;
			maskPanel.Children.Add(CreateMaskObject());
			// The destroy condition becomes true once EnableEvent clears IsInhibit, so the mask
			// lasts exactly as long as the lock.
			maskPanel.IsDestroy += () => !IsInhibit;
			return maskPanel;
		}
		/// <summary>
		/// 操作を不可とするためのマスクを生成
		/// </summary>
		/// <returns></returns>
		private IVFGameObjectBuilder CreateMaskObject() {
			var maskObject = new VFGameObjectBuilder(null);
			maskObject.Name = "MaskObject";
			// Sized to the configured draw area so the mask covers all of it.
			maskObject.Width = (Int32)VFSettingManager.Config.Scale.DrawWidth;
			maskObject.Height = (Int32)VFSettingManager.Config.Scale.DrawHeight;
			return maskObject;
		}

		#endregion

		#region Coroutine

		private IEnumerator EnableEvent() {
			yield return new WaitForSeconds(ButtonInhibitTime);
			IsInhibit = false;
		}

		#endregion
	}
}
