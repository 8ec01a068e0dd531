using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// One character of a laid-out text and the size it takes.
	/// </summary>
	public class VFTextLabelDto
	{
		public char LabelChar { get; set; }
		public Vector2 LabelSize { get; set; }
	}
}
