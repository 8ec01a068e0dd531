/*
 * Loads one sprite atlas and looks up the five sprites used by the doubt-part confirmation popups.
 */
using LANNEZO.Core;

public static class StoryMapDoubtAttentionAtlas
{
    /// <summary>
    /// Static fields initialize in textual order, so this atlas must stay above the sprite lookups
    /// that read it.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas =
        new VFAtlas("StoryMapDoubtAttentionAtlas", ResourceDirectory.StoryMapDoubtAttentionAtlas);

    public static readonly IVFSprite BgInit = ResourceAtlas.GetSprite("bg_storymap_popup_initialize_confirm");
    public static readonly IVFSprite BgStart = ResourceAtlas.GetSprite("bg_storymap_popup_start_confirm");
    public static readonly IVFSprite ButtonOK = ResourceAtlas.GetSprite("button_popup_ok");
    public static readonly IVFSprite ButtonNG = ResourceAtlas.GetSprite("button_popup_no");
    public static readonly IVFSprite Charm = ResourceAtlas.GetSprite("object_popup_charm_knight_right");
}
