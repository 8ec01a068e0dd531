// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its GameObject.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float alpha = from + (to - from) * factor;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = alpha;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.alpha = alpha;
	}
}
