/*
 * Fluent setters for the builder hierarchy. Each method is generic over the builder type and
 * constrained to the class that owns the property. So a setter of AbstractVFGameObjectBuilder
 * called on a VFLabelBuilder still returns a VFLabelBuilder, and a label setter can follow it in
 * the chain. Every method writes one property and hands back the same instance; nothing is built
 * here. The order of calls matters only when one property is set twice, and then the later value
 * wins.
 */
using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// Chainable setters for builders made with New, e.g.
	/// VFButtonBuilder.New.SetNameAndDepth(Depth.Button).AddOnClick(close). Each returns the
	/// builder it was called on, as its own type.
	/// </summary>
	public static class VFBuilderExtension
	{
		public static T SetNameAndDepth<T>(this T builder, Enum nameAndDepth) where T : AbstractVFGameObjectBuilder
		{
			builder.NameAndDepth = nameAndDepth;
			return builder;
		}

		public static T SetPosition<T>(this T builder, VFPosition position) where T : AbstractVFGameObjectBuilder
		{
			builder.Position = position;
			return builder;
		}

		public static T SetLocalPosition<T>(this T builder, VFPosition localPosition) where T : AbstractVFGameObjectBuilder
		{
			builder.LocalPosition = localPosition;
			return builder;
		}

		public static T AddChild<T>(this T builder, IVFGameObjectBuilder child) where T : AbstractVFGameObjectBuilder
		{
			// Adds to Children rather than replacing it, so repeated calls accumulate children.
			builder.Children.Add(child);
			return builder;
		}

		public static T SetTexture<T>(this T builder, IVFTexture texture) where T : VFGameObjectBuilder
		{
			builder.Texture = texture;
			return builder;
		}

		public static T SetSE<T>(this T builder, IVFResourceSE se) where T : VFButtonBuilder
		{
			builder.SE = se;
			return builder;
		}

		public static T AddOnClick<T>(this T builder, Action onClick) where T : VFButtonBuilder
		{
			// Combined with += rather than assigned, so each call adds one more handler, and all
			// of them run in the order added when OnClick is invoked.
			builder.OnClick += onClick;
			return builder;
		}

		public static T SetFont<T>(this T builder, IVFResourceFont font) where T : VFLabelBuilder
		{
			builder.Font = font;
			return builder;
		}

		public static T SetFontSize<T>(this T builder, int fontSize) where T : VFLabelBuilder
		{
			builder.FontSize = fontSize;
			return builder;
		}

		public static T SetFontColor<T>(this T builder, UnityEngine.Color fontColor) where T : VFLabelBuilder
		{
			builder.FontColor = fontColor;
			return builder;
		}

		public static T SetWidth<T>(this T builder, int width) where T : VFLabelBuilder
		{
			builder.Width = width;
			return builder;
		}

		public static T SetMessage<T>(this T builder, IVFMessage message) where T : VFLabelBuilder
		{
			builder.Message = message;
			return builder;
		}
	}
}
