// Stand-in for NGUI's UIScrollView: keeps its settings; there is no dragging, so moving and resetting do nothing.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public bool disableDragIfFits;
	public UIScrollBar verticalScrollBar;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public void ResetPosition()
	{
	}

	public void Scroll(float delta)
	{
	}
}
