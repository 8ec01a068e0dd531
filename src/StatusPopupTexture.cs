/*
 * Declares the status popup's textures as static readonly fields, each created once through
 * CreateTexture when the class is first used.
 */
using LANNEZO.Core;

public static class StatusPopupTexture
{
    public static readonly IVFTexture LovePartSecretCover = CreateTexture("object_status_popup_love_part_cover_secret");
    public static readonly IVFTexture BgPopUp = CreateTexture("bg_status_popup");
    public static readonly IVFTexture DoubtPartSubject = CreateTexture("object_status_popup_doubt_part_subject.png");
    public static readonly IVFTexture DoubtTwoSubject = CreateTexture("d2_object_status_popup_doubt_part_subject.png");
    public static readonly IVFTexture TabDoubtOff = CreateTexture("button_status_popup_tab_doubt_off.png");
    public static readonly IVFTexture TabDoubtOn = CreateTexture("button_status_popup_tab_doubt_on.png");
    public static readonly IVFTexture TabLoveOff = CreateTexture("button_status_popup_tab_love_off.png");
    public static readonly IVFTexture TabLoveOn = CreateTexture("button_status_popup_tab_love_on.png");


    /// <summary>
    /// Wraps a file name in a VFTexture that points at the status popup texture directory.
    /// </summary>
    private static IVFTexture CreateTexture(string name)
    {
        return new VFTexture(
                    name: name,
                    directory: ResourceDirectory.StatusPopupTexture
        );
    }
}
