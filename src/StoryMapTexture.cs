/*
 * Static readonly texture handles for the story map. Each one names an image file in
 * ResourceDirectory.StoryMapTexture and is created once, when the class is first used, then shared
 * by every caller.
 */
using LANNEZO.Core;

public class StoryMapTexture
{
    public static readonly IVFTexture ComingSoon = new VFTexture("object_storymap_love_comingsoon.png", ResourceDirectory.StoryMapTexture);
    public static readonly IVFTexture PopularBackgound = new VFTexture("bg_storymap_appli.png", ResourceDirectory.StoryMapTexture);
    public static readonly IVFTexture PopularInstallButton = new VFTexture("button_promotion_install.png", ResourceDirectory.StoryMapTexture);
    public static readonly IVFTexture PopularOpenButton = new VFTexture("button_storymap_appli_open.png", ResourceDirectory.StoryMapTexture);
    public static readonly IVFTexture AlbumDetailBackground = new VFTexture("bg_album_detail.png", ResourceDirectory.StoryMapTexture);
    public static readonly IVFTexture AlbumSaveIllustButton = new VFTexture("button_album_save_image.png", ResourceDirectory.StoryMapTexture);
    
}
