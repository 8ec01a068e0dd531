/*
 * Plain data holder for one ranking border, carrying a message body, sort number, scroll position
 * and selectable flag.
 */
using LANNEZO.Core;

public class OtokoZukanRankingBorderDto
{
    public int BorderId { get; set; }
    public IVFMessage BorderBody { get; set; }
    public int SortNumber { get; set; }
    public OtokoZukanScene.BorderPositionType ScrollPosition { get; set; }
    public bool IsSelectable { get; set; }
}
