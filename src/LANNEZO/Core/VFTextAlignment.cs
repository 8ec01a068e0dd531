/*
 * Horizontal alignment strategies. Each subclass gives the x of a line's left edge in coordinates
 * centred on the draw area. CalcPositionX then walks the widths and returns each character's
 * centre x.
 */
using System.Collections.Generic;

namespace LANNEZO.Core
{
	public abstract class VFTextAlignment : IVFTextAlignment
	{
		#region static member
		private class LeftType : VFTextAlignment
		{
			protected override float? CalcStartX(float maxWidth, IList<float> textWidth)
			{
				return -maxWidth / 2f;
			}
		}

		private class CenterType : VFTextAlignment
		{
			protected override float? CalcStartX(float maxWidth, IList<float> textWidth)
			{
				return -CalcTextLineWidth(textWidth) / 2f;
			}
		}

		private class RightType : VFTextAlignment
		{
			protected override float? CalcStartX(float maxWidth, IList<float> textWidth)
			{
				return maxWidth / 2f - CalcTextLineWidth(textWidth);
			}
		}

		public static readonly IVFTextAlignment Left = new LeftType();
		public static readonly IVFTextAlignment Center = new CenterType();
		public static readonly IVFTextAlignment Right = new RightType();
		#endregion

		protected abstract float? CalcStartX(float maxWidth, IList<float> textWidth);

		/// <summary>
		/// Each step adds half the previous width and half the current one. For Center with widths
		/// [10, 20], the start is -15, the first centre is -10, and the second is 5.
		/// </summary>
		public IList<float?> CalcPositionX(float maxWidth, IList<float> textWidth)
		{
			IList<float?> results = new List<float?>();
			float? charStartX = this.CalcStartX(maxWidth, textWidth);
			float? previousCharWidth = 0;
			foreach (var charWidth in textWidth) {
				charStartX = charStartX + (charWidth + previousCharWidth) / 2f;
				results.Add(charStartX);
				previousCharWidth = charWidth;
			}
			return results;
		}

		private static float CalcTextLineWidth(IList<float> textWidth)
		{
			float result = 0;
			foreach (var width in textWidth) {
				result += width;
			}
			return result;
		}
	}
}
