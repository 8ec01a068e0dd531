/*
 * Lays out a run of character labels and returns a position per label, centred on the draw area.
 * GetLineCharWidthList first splits the label widths into lines. CalcPositionY then gives each
 * line a y value. The alignment strategy turns each line's widths into x centres, and
 * CreatePositionList pairs them. ClampContent stops adding lines once they exceed the draw area's
 * height, while ResizeHeight ignores height and is limited only by maxLine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	public abstract class VFOverflow : IVFOverflow
	{
		#region staic member
		public static readonly VFOverflow ClampContent = new ClampContentType();
		public static readonly VFOverflow ResizeHeight = new ResizeHeightType();
		#endregion

		public abstract IList<VFPosition> GetPositionList(IList<VFTextLabelDto> textLabel, Vector2 drawArea, IVFTextAlignment textAlignment, int maxLine);

		#region helper
		protected IList<VFPosition> PositionList(IList<VFTextLabelDto> textLabel, Vector2 drawArea, IVFTextAlignment textAlignment, int maxLine, bool isResizeHeight)
		{
			List<VFPosition> results = new List<VFPosition>();

			// Every line uses the first label's height, so textLabel must not be empty.
			float charHeight = textLabel[0].LabelSize.y;
			IList<float?> charPositionX = new List<float?>();
			IList<IList<float>> lineBase1pCharWidthList = GetLineCharWidthList(textLabel, drawArea, maxLine, isResizeHeight);

			IList<float> charPositionY = CalcPositionY(lineBase1pCharWidthList.Count, charHeight);

			int lineCount = 0;
			foreach (var lineBase1pcharWidth in lineBase1pCharWidthList) {
				charPositionX = textAlignment.CalcPositionX(drawArea.x, lineBase1pcharWidth);
				results.AddRange(CreatePositionList(charPositionX, charPositionY[lineCount], lineCount));
				lineCount++;
			}
			// Each processed label yields one entry, so positions match labels index for index.
			// Labels cut off by a break get null here.
			while (results.Count < textLabel.Count) {
				results.Add(null);
			}
			return results;
		}

		private IList<VFPosition> CreatePositionList(IList<float?> charsPositionX, float positionY, int lineCount)
		{
			IList<VFPosition> positionList = new List<VFPosition>();
			foreach (var positionX in charsPositionX) {
				if (positionX != null) {
					positionList.Add(new VFPosition(positionX.Value, positionY, 0f));
				} else {
					positionList.Add(null);
				}
			}
			return positionList;
		}

		private IList<float> CalcPositionY(int lineCount, float charHeight)
		{
			IList<float> positionYList = new List<float>();
			// For 3 lines of height 10 the helper is 10, giving y = 10, 0, -10, which centres the
			// block vertically around 0.
			float centringHelper = (lineCount - 1) * charHeight / 2f;
			for (int i = 0; i < lineCount; i++) {
				float y = centringHelper - i * charHeight;
				positionYList.Add((float)y);
			}
			return positionYList;
		}

		private IList<IList<float>> GetLineCharWidthList(IList<VFTextLabelDto> textLabel, Vector2 drawArea, int maxLine, bool isResizeHeight)
		{
			IList<IList<float>> lineBase1PCharWidthList = new List<IList<float>>();
			IList<float> charWidthList = new List<float>();
			float lineWidth = 0;
			int lineCount = 1;
			float width = 0;
			// When clamping, if even one line is too tall, the result is a single empty line, so
			// every label is later padded with null.
			if (!isResizeHeight) {
				if (textLabel[0].LabelSize.y > drawArea.y) {
					lineBase1PCharWidthList.Add(charWidthList);
					return lineBase1PCharWidthList;
				}
			}
			foreach (var label in textLabel) {
				float tmp = lineWidth + label.LabelSize.x;
				// A line breaks when adding this label would pass the width, or on '\n'. A '\n'
				// starts the new line with a zero-width entry for itself, while a wrapped label
				// starts it with its own width.
				if (tmp > drawArea.x || label.LabelChar == '\n') {
					lineCount++;
					// A maxLine of 0 means no line limit.
					if (lineCount > maxLine && maxLine != 0) {
						break;
					}
					if (!isResizeHeight) {
						// With drawArea.y 25 and height 10, the third line needs 30 > 25, so
						// layout stops with two lines.
						if (lineCount * label.LabelSize.y > drawArea.y) {
							break;
						}
					}
					lineBase1PCharWidthList.Add(charWidthList);
					if (label.LabelChar == '\n') {
						tmp = 0;
						width = 0;
					} else {
						tmp = label.LabelSize.x;
						width = label.LabelSize.x;
					}
					lineWidth = tmp;
					charWidthList = new List<float>();
					charWidthList.Add(width);
					continue;
				} else {
					lineWidth += label.LabelSize.x;
					charWidthList.Add(label.LabelSize.x);
				}
			}
			lineBase1PCharWidthList.Add(charWidthList);
			return lineBase1PCharWidthList;
		}
		#endregion
		
		private class ClampContentType : VFOverflow
		{
			public override IList<VFPosition> GetPositionList(IList<VFTextLabelDto> textLabel, Vector2 drawArea, IVFTextAlignment textAlignment, int maxLine)
			{
				return PositionList(textLabel, drawArea, textAlignment, maxLine, false);
			}
		}

		private class ResizeHeightType : VFOverflow
		{
			public override IList<VFPosition> GetPositionList(IList<VFTextLabelDto> textLabel, Vector2 drawArea, IVFTextAlignment textAlignment, int maxLine)
			{
				return PositionList(textLabel, drawArea, textAlignment, maxLine, true);
			}
		}
	}
}
