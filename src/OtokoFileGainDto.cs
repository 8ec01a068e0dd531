/*
 * Holds one gained file as the gain scene shows it, with the level data the scene reads only when
 * ShowZukanLevelUpFlag is set.
 */
using LANNEZO.Core;

public class OtokoFileGainDto {
    public IVFTexture Thumbnail { get; set; }
    public int Rarity { get; set; }
    public IVFMessage FileTitle { get; set; }
    public string GetCondition { get; set; }
    public int UnGainCount { get; set; }

    public bool ShowZukanLevelUpFlag { get; set; }
    public int CurrentLevel { get; set; }
    public int PreviousLevel { get; set; }
    public IVFTexture ZukanLevelUpBackground { get; set; }
}
