using LANNEZO.Core;

/// <summary>
/// ポップアップの右の飾りのアニメーション。
/// Name includes the .anim extension and is resolved in the animation resource directory.
/// </summary>
public class CharmRightAnimation : VFAnimation
{
	public CharmRightAnimation() : base("CharmRightAnimation.anim")
	{
	}
}
