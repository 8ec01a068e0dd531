using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Moves a scroll view's content each frame to the offset UpdateOffset gives from InitPos,
	/// keeping the clip region in place. A null offset leaves the content where it is.
	/// </summary>
	public class VFOffsetController : MonoBehaviour
	{
		public VFPosition InitPos { get; set; }
		public Func<Vector2?> UpdateOffset { get; set; }

		private void Update()
		{
			try {
				if (UpdateOffset == null) {
					return;
				}
				var offset = UpdateOffset();
				if (!offset.HasValue) {
					return;
				}
				var position = InitPos.Position + new Vector3(offset.Value.x, offset.Value.y, 0);
				transform.localPosition = position;
				var panel = GetComponent<UIPanel>();
				if (panel != null) {
					panel.clipOffset = new Vector2(-offset.Value.x, -offset.Value.y);
				}
			} catch (Exception e) {
				VFSettingManager.Delegate.HandleError(e);
			}
		}
	}
}
