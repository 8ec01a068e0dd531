using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// A UILabel. Font size, width and height are drawn at Config.LabelMagnification times their
	/// value and the object is scaled down by as much, so text stays sharp. After Create, Width and
	/// Height hold the label's drawn (magnified) size, e.g. the size a ResizeFreely label took.
	/// </summary>
	public class VFLabelBuilder : AbstractVFGameObjectBuilder
	{
		/// <summary>A new builder, to chain setters on.</summary>
		public static VFLabelBuilder New
		{
			get { return new VFLabelBuilder(); }
		}

		/// <summary>
		/// The component is not used; callers pass null where the callback would be ambiguous.
		/// </summary>
		public VFLabelBuilder(IVFComponent component, Action<GameObject> callback = null) : this(callback)
		{
		}

		public VFLabelBuilder(Action<GameObject> callback = null) : base(callback)
		{
			FontColor = Color.white;
			EffectColor = Color.black;
			Effect = UILabel.Effect.None;
			Overflow = UILabel.Overflow.ShrinkContent;
			Alignment = NGUIText.Alignment.Automatic;
			Style = FontStyle.Normal;
			BuilderSetting += LabelSetting;
		}

		public int Width { get; set; }
		public int Height { get; set; }
		public IVFMessage Message { get; set; }
		public IVFResourceFont Font { get; set; }
		public int FontSize { get; set; }
		public Color FontColor { get; set; }
		public UILabel.Effect Effect { get; set; }
		public Color EffectColor { get; set; }
		public UILabel.Overflow Overflow { get; set; }
		public NGUIText.Alignment Alignment { get; set; }
		public int MaxLine { get; set; }
		public int SpacingX { get; set; }
		public int SpacingY { get; set; }
		public FontStyle Style { get; set; }
		/// <summary>More than 0 types the text out at this speed, then runs OnFinished.</summary>
		public int CharactersPerSecond { get; set; }
		public EventDelegate.Callback OnFinished { get; set; }
		public Func<IVFMessage> UpdateText { get; set; }

		protected static int Magnification
		{
			get { return VFSettingManager.Config.LabelMagnification; }
		}

		protected override Vector3 DefaultLocalScale
		{
			get { return Vector3.one / Magnification; }
		}

		protected override Vector2 Size
		{
			get { return new Vector2(Width * LocalScale.x, Height * LocalScale.y); }
		}

		private void LabelSetting(GameObject gameObject)
		{
			var label = gameObject.AddComponent<UILabel>();
			var font = Font ?? VFSettingManager.Config.DefaultFont;
			if (font != null) {
				label.bitmapFont = font.GetUIFont();
			}
			label.depth = Depth;
			label.fontSize = FontSize * Magnification;
			label.color = FontColor;
			label.effectStyle = Effect;
			label.effectColor = EffectColor;
			label.overflowMethod = Overflow;
			label.alignment = Alignment;
			label.maxLineCount = MaxLine;
			label.spacingX = SpacingX * Magnification;
			label.spacingY = SpacingY * Magnification;
			label.fontStyle = Style;
			if (Width > 0) {
				label.width = Width * Magnification;
			}
			if (Height > 0) {
				label.height = Height * Magnification;
			}
			label.text = Message == null ? string.Empty : Message.Message;
			Width = label.width;
			Height = label.height;

			if (CharactersPerSecond > 0) {
				var typewriter = gameObject.AddComponent<TypewriterEffect>();
				typewriter.charsPerSecond = CharactersPerSecond;
				if (OnFinished != null) {
					EventDelegate.Add(typewriter.onFinished, () => OnFinished());
				}
			}
		}

		protected override Action UpdateAction(GameObject gameObject)
		{
			if (UpdateText == null) {
				return null;
			}
			return () => {
				var message = UpdateText();
				var label = gameObject.GetComponent<UILabel>();
				if (message != null && label != null && label.text != message.Message) {
					label.text = message.Message;
				}
			};
		}
	}
}
