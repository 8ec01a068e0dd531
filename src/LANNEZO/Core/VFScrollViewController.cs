using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Keeps a scroll view between its borders: the view's position is clamped each frame so it
	/// never leaves the rectangle the builder computed.
	/// </summary>
	public class VFScrollViewController : MonoBehaviour
	{
		public float BorderTop { get; set; }
		public float BorderBottom { get; set; }
		public float BorderLeft { get; set; }
		public float BorderRight { get; set; }

		private void Update()
		{
			try {
				var position = transform.localPosition;
				var x = Mathf.Clamp(position.x, Mathf.Min(BorderLeft, BorderRight), Mathf.Max(BorderLeft, BorderRight));
				var y = Mathf.Clamp(position.y, Mathf.Min(BorderBottom, BorderTop), Mathf.Max(BorderBottom, BorderTop));
				if (x != position.x || y != position.y) {
					transform.localPosition = new Vector3(x, y, position.z);
				}
			} catch (Exception e) {
				VFSettingManager.Delegate.HandleError(e);
			}
		}
	}
}
