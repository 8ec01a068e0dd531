using LANNEZO.Core;

/// <summary>
/// Name includes the .anim extension and is resolved in the animation resource directory.
/// </summary>
public class OtokoZukanLeftArrowAnimation : VFAnimation
{
	public OtokoZukanLeftArrowAnimation() : base("OtokoZukanLeftArrowAnimation.anim")
	{
	}
}
