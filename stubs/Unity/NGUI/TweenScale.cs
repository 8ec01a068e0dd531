// Stand-in for NGUI's TweenScale: tweens the local scale of its GameObject.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = new Vector3(
			from.x + (to.x - from.x) * factor,
			from.y + (to.y - from.y) * factor,
			from.z + (to.z - from.z) * factor);
	}
}
