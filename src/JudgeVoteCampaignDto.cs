/*
 * Holds a judge vote campaign's state in settable properties: a bonus id, a popup texture, two
 * stamp lists, the next stamp's index and caption, and a limit date kept as a string.
 */
using UnityEngine;
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeVoteCampaignDto
{
    public JudgeVoteCampaignDto()
    {
    }
    public int VoteBonusId { get; set; }
    public IVFTexture GetPopupBackgroundFileName { get; set; }
    /// <summary>
    /// The constructor creates neither list, so both stay null until they are assigned.
    /// </summary>
    public List<JudgeVoteCampaignStampDto> StampList { get; set; }
    public List<JudgeVoteCampaignStampDto> GetStampList { get; set; }
    public int NextStampIndex { get; set; }
    public string NextStampCaption { get; set; }
    public string JudgeVoteBonusLimitDate { get; set; }
}
