/*
 * Handles the receive-all response of WebCgi.ReceiveBoxWholeReceive. The amounts just received go
 * into the returned DTO. The new totals for coins, tickets and stamina are written straight into
 * SessionManager.UserStatus while the DTO is being filled.
 */
using System;
using LANNEZO.Core;

public class ReceiveBoxWholeReceiveDao : AbstractVFHttpConnectDicDao<ReceiveBoxWholeReceiveDto>
{
    public ReceiveBoxWholeReceiveDao(Action<ReceiveBoxWholeReceiveDto> callback) : base(callback)
    {
    }
    
    protected override IVFCgi Cgi {
        get { return WebCgi.ReceiveBoxWholeReceive; }
    }
    
    protected override ReceiveBoxWholeReceiveDto GetResult (VFJsonDictionary result)
    {
        ReceiveBoxWholeReceiveDto dto = new ReceiveBoxWholeReceiveDto();
        
        // A C# enum cast keeps integers that have no named StatusCode member.
        dto.StockStatus = (ReceiveBoxWholeReceiveDto.StatusCode)result.GetInt(JsonKey.stock_status);
        
        dto.ReceivedCoin = result.GetInt(JsonKey.received_coin);
        SessionManager.UserStatus.CoinCount = result.GetInt(JsonKey.total_coin);
        
        dto.ReceivedTicket = result.GetInt(JsonKey.received_ticket);
        SessionManager.UserStatus.TicketCount = result.GetInt(JsonKey.total_ticket);
        
        dto.ReceivedStamina = result.GetInt(JsonKey.received_stamina); 
        // Stamina takes its value from recover_stamina, not from the stamina key. FreeStamina is
        // set separately from free_stamina.
        SessionManager.UserStatus.Stamina = result.GetInt(JsonKey.recover_stamina); 
        SessionManager.UserStatus.FreeStamina = result.GetInt(JsonKey.free_stamina); 
        
        // Appeal items and event tickets are only reported in the DTO, and no session total is
        // updated for them.
        dto.ReceivedAppealItem	= result.GetInt(JsonKey.received_event_appeal_time_item);
		
		dto.ReceivedEventTicket = result.GetInt(JsonKey.received_event_ticket);
        
        return dto;
    }
    
    private enum JsonKey {
        stock_status,
        received_coin,
        total_coin,
        received_ticket,
        total_ticket,
        received_event_ticket,
        received_stamina,
        stamina,
        recover_stamina,
        free_stamina,
        received_event_appeal_time_item,
    }
}
