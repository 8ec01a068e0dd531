/// <summary>
/// Plain data holder describing one campaign present: its type, granted amounts, received state,
/// icon and caption, required use counts and receive limits, with no logic of its own.
/// </summary>
public class GetCampaignPresentDto
{
    public PresentType PresentType { get; set; }

    public int CoinCount { get; set; }

    public int TicketCount { get; set; }

    public int StaminaCount { get; set; }

    public bool IsGetPresent { get; set; }

    public string PresentIcon { get; set; }

    public string PresentCaption { get; set; }

    public int NeedTicketUseCount { get; set; }

    public int NeedCoinUseCount { get; set; }

    public int NeedStaminaUseCount { get; set; }

    public int ReceiveEnableCount { get; set; }

    public string RecieveCompleteIconFileName { get; set; }

}
