using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// An image with a UIButton: a click runs OnClick through VFButtonController, after playing
	/// SE. Colours left null take the site's button colours.
	/// </summary>
	public class VFButtonBuilder : VFGameObjectBuilder
	{
		/// <summary>A new builder, to chain setters on.</summary>
		public static new VFButtonBuilder New
		{
			get { return new VFButtonBuilder(); }
		}

		/// <summary>
		/// The component is not used; callers pass null where the callback would be ambiguous.
		/// </summary>
		public VFButtonBuilder(IVFComponent component, Action<GameObject> callback = null) : this(callback)
		{
		}

		public VFButtonBuilder(Action<GameObject> callback = null) : base(callback)
		{
			BuilderSetting += ButtonSetting;
		}

		public Action OnClick { get; set; }
		public IVFResourceSE SE { get; set; }
		public Color? Normal { get; set; }
		public Color? Hover { get; set; }
		public Color? Pressed { get; set; }
		public Color? Disabled { get; set; }
		/// <summary>Checked each frame; false disables the button.</summary>
		public Func<bool> IsEnabled { get; set; }

		private void ButtonSetting(GameObject gameObject)
		{
			var config = VFSettingManager.Config;
			var button = gameObject.AddComponent<UIButton>();
			var normal = Normal ?? config.ButtonNormalColor;
			if (normal.HasValue) {
				button.defaultColor = normal.Value;
			}
			var hover = Hover ?? config.ButtonHoverColor;
			if (hover.HasValue) {
				button.hover = hover.Value;
			}
			var pressed = Pressed ?? config.ButtonPressedColor;
			if (pressed.HasValue) {
				button.pressed = pressed.Value;
			}
			var disabled = Disabled ?? config.ButtonDisabledColor;
			if (disabled.HasValue) {
				button.disabledColor = disabled.Value;
			}
			gameObject.AddComponent<VFButtonController>().ButtonBuilder = this;
		}
	}
}
