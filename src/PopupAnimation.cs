using LANNEZO.Core;

/// <summary>
/// ポップアップが開くときのアニメーション。
/// Name includes the .anim extension and is resolved in the animation resource directory.
/// </summary>
public class PopupAnimation : VFAnimation
{
	public PopupAnimation() : base("PopupAnimation.anim")
	{
	}
}
