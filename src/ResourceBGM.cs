/*
 * Lists the background music tracks as static resources, each built once from a file name. All but
 * BGM14 use the one-argument VFBGM constructor, and BGM14 is given the SE resource directory.
 */
using LANNEZO.Core;

/// <summary>
/// BGMマスタ
/// </summary>
public static class ResourceBGM
{
    public static readonly IVFResourceBGM BGM01 = new VFBGM("bgm01.mp3");

    public static readonly IVFResourceBGM BGM02 = new VFBGM("bgm02.mp3");

    public static readonly IVFResourceBGM BGM03 = new VFBGM("bgm03.mp3");

    public static readonly IVFResourceBGM BGM04 = new VFBGM("bgm04.mp3");

    public static readonly IVFResourceBGM BGM05 = new VFBGM("bgm05.mp3");

    public static readonly IVFResourceBGM BGM06 = new VFBGM("bgm06.mp3");

    public static readonly IVFResourceBGM BGM07 = new VFBGM("bgm07.mp3");

    public static readonly IVFResourceBGM BGM08 = new VFBGM("bgm08.mp3");

    public static readonly IVFResourceBGM BGM09 = new VFBGM("bgm09.mp3");

    public static readonly IVFResourceBGM BGM10 = new VFBGM("bgm10.mp3");

    public static readonly IVFResourceBGM BGM11 = new VFBGM("bgm11.mp3");

    //d2 used by doubt2
    public static readonly IVFResourceBGM D2BGM01 = new VFBGM("d2_bgm01.mp3");

    /// <summary>
    /// The d2 entries follow their own numbering, separate from the plain BGM series.
    /// </summary>
    public static readonly IVFResourceBGM D2BGM07 = new VFBGM("d2_bgm07.mp3");

    public static readonly IVFResourceBGM D2BGM08 = new VFBGM("d2_bgm08.mp3");

    public static readonly IVFResourceBGM D2BGM14 = new VFBGM("d2_bgm14.mp3");

    /// <summary>
    /// The only entry built with an explicit directory, so it is looked up under SE rather than
    /// where the one-argument constructor points.
    /// </summary>
    public static readonly IVFResourceBGM BGM14 = new VFBGM("bgm14.mp3", VFResourceDirectory.SE);
}
