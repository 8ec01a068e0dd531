/*
 * Supplies the four textures the doubt-part info scene uses. Each is a static readonly VFTexture
 * created once from a file name in the ResourceDirectory.DoubtPartMilumeInfoTexture directory.
 */
using LANNEZO.Core;

/// <summary>
/// Has no instance members; callers read the static fields directly.
/// </summary>
public class DoubtPartMilumeInfoTexture
{
    public static readonly IVFTexture FirstPlayBackground = new VFTexture("bg_milumeinfo_doubt_firstplay", ResourceDirectory.DoubtPartMilumeInfoTexture);
    public static readonly IVFTexture RoundPlayBackground = new VFTexture("bg_milumeinfo_doubt_roundplay", ResourceDirectory.DoubtPartMilumeInfoTexture);
    public static readonly IVFTexture DoubtPartStartButton = new VFTexture("button_milumeinfo_doubt_start", ResourceDirectory.DoubtPartMilumeInfoTexture);
    public static readonly IVFTexture ButtonBase = new VFTexture("object_milumeinfo_doubt_button_base", ResourceDirectory.DoubtPartMilumeInfoTexture);
}
