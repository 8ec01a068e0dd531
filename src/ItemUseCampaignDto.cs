/*
 * Holds one item-use campaign as filled by ItemUseCampaignDao: display file names, ticket counts,
 * campaign-level present amounts, the per-present list and the textures to load for its popup.
 * CampaignPresentDto is null when the server sent no present list.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class ItemUseCampaignDto
{
    public ItemUseCampaignDto()
    { }

    public int ItemUseCampaignId { get; set; }
    public string BackGroundFileName { get; set; }
    public string EndDate { get; set; }
    public string SceneName { get; set; }
    public int TotalUseTicketCount { get; set; }
    public int NeedTicketCount { get; set; }
    public string IntroductionFileName { get; set; }
    public string StoryReadFileName { get; set; }
    public string CoinIconFileName { get; set; }
    public int PresentType { get; set; }
    public int CoinCount { get; set; }
    public int TicketCount { get; set; }
    public int StaminaCount { get; set; }
    public bool IsFinishCampaign { get; set; }
    public List<GetCampaignPresentDto> CampaignPresentDto { get; set; }
    public List<IVFTexture> PopupTextureList { get; set; }
}
