/*
 * Holds the achievement screen's shared texture handles as static fields. The text and miss plates
 * use DlTexture with only a file name, while the frame, background and clear images use VFTexture
 * with a resource directory; the DoubtTwo clear image has its own directory.
 */
using LANNEZO.Core;

public class AchievementTexture
{
	public static readonly IVFTexture Milume = new DlTexture("object_achievement_text_mirume.png");
	public static readonly IVFTexture MilumeOther = new DlTexture("object_achievement_text_mirume_other.png");
	public static readonly IVFTexture Miss = new DlTexture("object_achievement_text_miss.png");
	public static readonly IVFTexture Frame = new VFTexture("bg_achievement_popup", ResourceDirectory.AchievementTexture);
	public static readonly IVFTexture Clear = new VFTexture("object_achievement_endselect_clear.png", ResourceDirectory.AchievementTexture);
	public static readonly IVFTexture DoubtTwoClear = new VFTexture("d2_object_achievement_endselect_clear.png", ResourceDirectory.DoubtTwoAchievementTexture);
	public static readonly IVFTexture Background = new VFTexture("bg_achievement", ResourceDirectory.AchievementTexture);
}
