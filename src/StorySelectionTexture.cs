/*
 * Holds two shared static background textures; the second is a DlTexture.
 */
using LANNEZO.Core;

public class StorySelectionTexture
{
	public static readonly IVFTexture Background = new VFTexture ("bg_examine.png", ResourceDirectory.StorySelectionTexture);
	public static readonly IVFTexture DoubtTwoBackground = new DlTexture ("d2_bg_examine.png");
}
