/*
 * Describes one campaign stamp by its position, icon, order index and caption, all settable and
 * left at defaults by the constructor.
 */
using UnityEngine;
using LANNEZO.Core;

public class JudgeVoteCampaignStampDto
{
    public JudgeVoteCampaignStampDto()
    {
    }
    public VFPosition StampPosition { get; set; }

    // スタンプアイコン
    public IVFTexture StampIcon { get; set; }

    // スタンプの並び順
    public int StampIndex { get; set; }

    // スタンプの名称
    public string StampCaption { get; set; }
}
