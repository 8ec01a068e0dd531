// Stand-in for NGUI's UIPanel: keeps its depth, alpha and clipping settings; it draws nothing.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector2 clipOffset;
	public Vector4 baseClipRegion;
	public Vector2 clipSoftness = new Vector2(4f, 4f);

	// Corners of the clip region around the panel's position: bottom-left, top-left, top-right, bottom-right.
	public Vector3[] worldCorners
	{
		get
		{
			Vector3 p = transform.position;
			float cx = p.x + clipOffset.x + baseClipRegion.x;
			float cy = p.y + clipOffset.y + baseClipRegion.y;
			float hw = baseClipRegion.z / 2f;
			float hh = baseClipRegion.w / 2f;
			return new Vector3[]
			{
				new Vector3(cx - hw, cy - hh, p.z),
				new Vector3(cx - hw, cy + hh, p.z),
				new Vector3(cx + hw, cy + hh, p.z),
				new Vector3(cx + hw, cy - hh, p.z),
			};
		}
	}
}
