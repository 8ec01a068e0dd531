// Stand-in for NGUI's UICenterOnChild: Recenter (at a drag's release) centres the child nearest the panel's centre; CenterOn moves
// the scroll view's content so the target sits at the centre at once (no spring) and reports it through onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	Vector3 PanelCenter
	{
		get
		{
			UIPanel panel = GetComponentInParent<UIScrollView>().panel;
			return new Vector3(panel.clipOffset.x + panel.baseClipRegion.x, panel.clipOffset.y + panel.baseClipRegion.y, 0f);
		}
	}

	public void Recenter()
	{
		Vector3 center = PanelCenter;
		Transform closest = null;
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeInHierarchy && (closest == null
				|| (child.localPosition - center).magnitude < (closest.localPosition - center).magnitude)) closest = child;
		}
		if (closest != null) CenterOn(closest);
	}

	public void CenterOn(Transform target)
	{
		GetComponentInParent<UIScrollView>().MoveRelative(PanelCenter - target.localPosition);
		if (onCenter != null) onCenter(target.gameObject);
	}
}
