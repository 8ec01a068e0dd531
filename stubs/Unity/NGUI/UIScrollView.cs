// Stand-in for NGUI's UIScrollView: keeps its settings; a drag (Press, Drag) moves its content with the touch along its movement,
// and at release a UICenterOnChild on it recentres. Momentum, springs and resetting are left out.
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
	Vector2 lastPos;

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

	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		UICenterOnChild center = GetComponent<UICenterOnChild>();
		if (pressed) lastPos = UICamera.currentTouch.pos;
		else if (center != null) center.Recenter();
	}

	// Moves the content by the touch's move since the last press or drag, so a second receiver of the same event moves nothing.
	public void Drag()
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		Vector2 offset = UICamera.currentTouch.pos - lastPos;
		lastPos = UICamera.currentTouch.pos;
		MoveRelative(offset);
	}

	public void MoveRelative(Vector3 relative)
	{
		if (movement == Movement.Horizontal) relative.y = 0f;
		if (movement == Movement.Vertical) relative.x = 0f;
		transform.localPosition += relative;
		panel.clipOffset -= (Vector2)relative;
	}
}
