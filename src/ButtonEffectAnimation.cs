using LANNEZO.Core;

/// <summary>
/// Name includes the .anim extension and is resolved in the animation resource directory.
/// </summary>
public class ButtonEffectAnimation : VFAnimation
{
	public ButtonEffectAnimation() : base("ButtonEffectAnimation.anim")
	{
	}
}
