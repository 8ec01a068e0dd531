/*
 * Picks how the Android navigation bar is shown through three shared strategy objects: Visible,
 * LowProfile and Immersive. Each one reports a system UI flag value as StatusNumber. The value is
 * read over JNI from android.view.View constants and cached per instance on first access.
 * Fallbacks are chosen by SDK_INT. SetVisiblity always sets Unity's Screen.fullScreen, and only
 * LowProfile also calls a native plugin.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace LANNEZO.Core
{
	public abstract class VFNavigationBarVisiblity
	{
		#region static member
		/// <summary>
		/// Subclasses are private, so these three instances are the only values callers can use.
		/// </summary>
		public static readonly VFNavigationBarVisiblity Visible = new VFNavigationBarVisible();
		public static readonly VFNavigationBarVisiblity LowProfile = new VFNavigationBarLowProfile();
		public static readonly VFNavigationBarVisiblity Immersive = new VFNavigationBarImmersive();
		#endregion

		#region abstract member
		public abstract int StatusNumber {
			get;
		}
		public abstract bool IsFullScreen {
			get;
		}
		public abstract void SetVisiblity();
		#endregion

		private class VFNavigationBarVisible : VFNavigationBarVisiblity
		{
			#region virtual-property with backing-field
			public override int StatusNumber {
				get {
					// The nullable field caches the JNI lookup, so later reads avoid creating an
					// AndroidJavaClass.
					if (_StatusNumber == null) {
						using (var systemUIFlagVisible = new AndroidJavaClass("android.view.View")) {
							_StatusNumber = systemUIFlagVisible.GetStatic<int>("SYSTEM_UI_FLAG_VISIBLE");
						}
					}
					return _StatusNumber.Value;
				}
			}

			public override bool IsFullScreen {
				get {
					return false;
				}
			}
			private int? _StatusNumber;
			#endregion

			public override void SetVisiblity()
			{
				Screen.fullScreen = IsFullScreen;
			}
		}

		private class VFNavigationBarLowProfile : VFNavigationBarVisiblity
		{
			#region virtual-property with backing-field
			public override int StatusNumber {
				get {
					if (this._StatusNumber == null) {
						using (var version = new AndroidJavaClass("android.os.Build$VERSION")) {
							// Below API 14 this falls back to Visible's flag, so the getter still
							// returns a valid value on older devices.
							if (version.GetStatic<int>("SDK_INT") >= 14) {
								using (var systemUIFlag = new AndroidJavaClass("android.view.View")) {
									this._StatusNumber = systemUIFlag.GetStatic<int>("SYSTEM_UI_FLAG_LOW_PROFILE");
								}
							} else {
								this._StatusNumber = VFNavigationBarVisiblity.Visible.StatusNumber;
							}
						}
					}
					return this._StatusNumber.Value;
				}
			}

			public override bool IsFullScreen {
				get {
					return false;
				}
			}
			private int? _StatusNumber;
			#endregion
			
			/// <summary>
			/// The plugin call is queued onto the Android UI thread with runOnUiThread, after
			/// fullScreen is set to false.
			/// </summary>
			public override void SetVisiblity()
			{
				Screen.fullScreen = IsFullScreen;
				AndroidJavaObject currentActivity;
				using (var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					currentActivity = activity.GetStatic<AndroidJavaObject>("currentActivity");
				}
				// currentActivity and pluginInstance are disposed inside the runnable rather than
				// by using blocks. The runnable runs later and still needs both references.
				using (var pluginClass = new AndroidJavaClass("com.voltage.display.VFNavigationBarPlugin")) {
					var pluginInstance = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
					currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
						pluginInstance.Call("enableLowProfileMode");
						currentActivity.Dispose();
						pluginInstance.Dispose();
					}));
				}
			}
		}

		private class VFNavigationBarImmersive : VFNavigationBarVisiblity
		{
			#region virtual-property with backing-field
			public override int StatusNumber {
				get {
					if (this._StatusNumber == null) {
						using (var version = new AndroidJavaClass("android.os.Build$VERSION")) {
							// From API 19 the flag is IMMERSIVE_STICKY OR HIDE_NAVIGATION. API
							// 14–18 reuse LowProfile's flag, and older versions use Visible's.
							if (version.GetStatic<int>("SDK_INT") >= 19) {
								using (var systemUIFlag = new AndroidJavaClass("android.view.View")) {
									int flag = systemUIFlag.GetStatic<int>("SYSTEM_UI_FLAG_IMMERSIVE_STICKY") |
												systemUIFlag.GetStatic<int>("SYSTEM_UI_FLAG_HIDE_NAVIGATION");
									this._StatusNumber = flag;
								}
							} else if (version.GetStatic<int>("SDK_INT") >= 14) {
								this._StatusNumber = VFNavigationBarVisiblity.LowProfile.StatusNumber;
							} else {
								this._StatusNumber = VFNavigationBarVisiblity.Visible.StatusNumber;
							}
						}
					}
					return this._StatusNumber.Value;
				}
			}

			public override bool IsFullScreen {
				get {
					return true;
				}
			}
			private int? _StatusNumber;
			#endregion

			/// <summary>
			/// StatusNumber is not applied here; only Unity's fullScreen is switched on.
			/// </summary>
			public override void SetVisiblity()
			{
				Screen.fullScreen = IsFullScreen;
			}
		}
	}
}
