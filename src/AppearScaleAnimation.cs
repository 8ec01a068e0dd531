using LANNEZO.Core;

/// <summary>
/// 大きくなりながら現れるアニメーション。
/// Name includes the .anim extension and is resolved in the animation resource directory.
/// </summary>
public class AppearScaleAnimation : VFAnimation
{
	public AppearScaleAnimation() : base("AppearScaleAnimation.anim")
	{
	}
}
