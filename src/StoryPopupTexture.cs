/*
 * Holds the downloaded texture used for the incentive link button.
 */
using LANNEZO.Core;

public class StoryPopupTexture {
	public static readonly IVFTexture LinkToIncentive = new DlTexture("button_popup_ticket_shortage_link_incentive.png");
}
