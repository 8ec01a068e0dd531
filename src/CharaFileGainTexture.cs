/*
 * Holds this scene's textures: the background is a VFTexture loaded from the achievement
 * directory, and the other five are DlTexture objects named by file.
 */
using LANNEZO.Core;

public class CharaFileGainTexture 
{
  public static readonly IVFTexture Background = new VFTexture("bg_achievement.png", ResourceDirectory.AchievementTexture);

  public static readonly IVFTexture Frame = new DlTexture("d2_bg_get_otokofile.png");

  public static readonly IVFTexture Complete = new DlTexture("d2_object_event_get_otokofile_complete.png");

  public static readonly IVFTexture Get = new DlTexture("d2_object_event_get_otokofile_heart.png");

  public static readonly IVFTexture NextButton = new DlTexture("d2_button_event_get_otokofile_next.png");

  public static readonly IVFTexture Ungain = new DlTexture("d2_object_get_otokofile_text.png");

}
