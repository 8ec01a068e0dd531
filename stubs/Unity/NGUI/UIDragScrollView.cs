// Stand-in for NGUI's UIDragScrollView: hands the presses and drags on its GameObject to the scroll view above it.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	void OnPress(bool pressed)
	{
		UIScrollView scrollView = GetComponentInParent<UIScrollView>();
		if (scrollView != null && enabled) scrollView.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		UIScrollView scrollView = GetComponentInParent<UIScrollView>();
		if (scrollView != null && enabled) scrollView.Drag();
	}
}
