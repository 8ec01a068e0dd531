/*
 * Holds one shared DlTexture that the rank popup draws as its base.
 */
using LANNEZO.Core;

public class EventRankTexture {
    public static readonly IVFTexture PopupBase = new DlTexture("d2_bg_event_event_rank.png");
}
