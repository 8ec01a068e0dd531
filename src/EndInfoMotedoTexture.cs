/*
 * Holds the two textures for the Motedo end-info screen, both loaded by file name from the
 * EndInfoMotedoTexture resource directory.
 */
using LANNEZO.Core;

/// <summary>
/// さわれない部分情報獲得Motedoのテクスチャ
/// </summary>
public class EndInfoMotedoTexture
{
	public static readonly IVFTexture Background = new VFTexture ("bg_endinfo_motedo", ResourceDirectory.EndInfoMotedoTexture);
	public static readonly IVFTexture StartButton = new VFTexture ("button_endinfo_start_story", ResourceDirectory.EndInfoMotedoTexture);
}
