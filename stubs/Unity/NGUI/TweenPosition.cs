// Stand-in for NGUI's TweenPosition: tweens the local position of its GameObject.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = new Vector3(
			from.x + (to.x - from.x) * factor,
			from.y + (to.y - from.y) * factor,
			from.z + (to.z - from.z) * factor);
	}
}
