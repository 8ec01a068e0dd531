using LANNEZO.Core;

/// <summary>
/// ポップアップが回りながら開くアニメーション。
/// Name includes the .anim extension and is resolved in the animation resource directory.
/// </summary>
public class PopupRotateAnimation : VFAnimation
{
	public PopupRotateAnimation() : base("PopupRotateAnimation.anim")
	{
	}
}
