using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// A UIPanel drawn at its depth; a width and height give it a soft clip region centred on
	/// (CenterX, CenterY).
	/// </summary>
	public class VFPanelBuilder : AbstractVFGameObjectBuilder, IVFPanelBuilder
	{
		/// <summary>A new builder, to chain setters on.</summary>
		public static VFPanelBuilder New
		{
			get { return new VFPanelBuilder(); }
		}

		/// <summary>
		/// The component is not used; callers pass null where the callback would be ambiguous.
		/// </summary>
		public VFPanelBuilder(IVFComponent component, Action<GameObject> callback = null) : this(callback)
		{
		}

		public VFPanelBuilder(Action<GameObject> callback = null) : base(callback)
		{
			BuilderSetting += PanelSetting;
		}

		public float Width { get; set; }
		public float Height { get; set; }
		public float SoftnessX { get; set; }
		public float SoftnessY { get; set; }
		public float OffsetX { get; set; }
		public float OffsetY { get; set; }
		public float CenterX { get; set; }
		public float CenterY { get; set; }

		protected override Vector2 Size
		{
			get { return new Vector2(Width, Height); }
		}

		private void PanelSetting(GameObject gameObject)
		{
			var panel = gameObject.GetComponent<UIPanel>();
			panel.depth = Depth;
			if (Width <= 0 || Height <= 0) {
				return;
			}
			panel.clipping = UIDrawCall.Clipping.SoftClip;
			panel.baseClipRegion = new Vector4(CenterX, CenterY, Width, Height);
			panel.clipSoftness = new Vector2(SoftnessX, SoftnessY);
			panel.clipOffset = new Vector2(OffsetX, OffsetY);
		}
	}
}
