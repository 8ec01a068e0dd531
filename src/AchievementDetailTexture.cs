/*
 * Exposes four shared, read-only texture handles, one for each achievement rank S, A, B and C,
 * each naming a background image in the achievement detail resource directory.
 */
using LANNEZO.Core;

public static class AchievementDetailTexture
{
  public static readonly IVFTexture SRank = new VFTexture("bg_storymap_achievement_rank_s", ResourceDirectory.AchievementDetailTexture);
  public static readonly IVFTexture ARank = new VFTexture("bg_storymap_achievement_rank_a", ResourceDirectory.AchievementDetailTexture);
  public static readonly IVFTexture BRank = new VFTexture("bg_storymap_achievement_rank_b", ResourceDirectory.AchievementDetailTexture);
  public static readonly IVFTexture CRank = new VFTexture("bg_storymap_achievement_rank_c", ResourceDirectory.AchievementDetailTexture);
}
