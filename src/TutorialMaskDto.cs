using LANNEZO.Core;

/// <summary>
/// One dark mask piece of a tutorial step; MaskTexture replaces the plain mask when set.
/// </summary>
public class TutorialMaskDto
{
	public VFPosition MaskPosition { get; set; }
	public int MaskWidth { get; set; }
	public int MaskHeight { get; set; }
	public IVFTexture MaskTexture { get; set; }
}
