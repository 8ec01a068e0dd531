/*
 * Groups a ranking's update date, its border list, its ranked users and the border id to display.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class OtokoZukanRankingDto
{
    public IVFMessage UpdateDate { get; set; }
    public IList<OtokoZukanRankingBorderDto> BorderList { get; set; }
    public List<OtokoZukanRankingUserDto> UserRankList { get; set; }
    public int DisplayBorderId { get; set; }
}
