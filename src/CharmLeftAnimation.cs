using LANNEZO.Core;

/// <summary>
/// ポップアップの左の飾りのアニメーション。
/// Name includes the .anim extension and is resolved in the animation resource directory.
/// </summary>
public class CharmLeftAnimation : VFAnimation
{
	public CharmLeftAnimation() : base("CharmLeftAnimation.anim")
	{
	}
}
