/*
 * Loads the receive box from WebCgi.ReceiveBoxList. GetResult first writes the receivable count
 * into SessionManager.MyPage as a side effect. It then turns each dictionary in stock_list into a
 * ReceiveBoxDto through CreateReceiveBoxDto. A missing stock_list gives an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

using LANNEZO.Core;

public class ReceiveBoxDao : AbstractVFHttpConnectDicDao<IList<ReceiveBoxDto>>
{
    public ReceiveBoxDao(System.Action<IList<ReceiveBoxDto>> callback) : base (callback)
    {
    }
    
    protected override IVFCgi Cgi {
        get { return WebCgi.ReceiveBoxList; }
    }
    
    protected override IList<ReceiveBoxDto> GetResult (VFJsonDictionary result)
    {
        
        // This is stored in shared session state before any item is parsed, so it is updated even
        // when no items follow.
        SessionManager.MyPage.StockReceivableCount = result.GetInt(JsonKey.stock_receivable_count);
        
        IList<ReceiveBoxDto> dtoList = new List<ReceiveBoxDto>();
        VFJsonArray stockList = result.GetJsonArray(JsonKey.stock_list);
        
        if (stockList != null) {
            for (int i = 0; i < stockList.Count; i++) {
                
                VFJsonDictionary json = stockList.GetJsonDic(i);
                
                // Entries for which GetJsonDic gives null are skipped, so the list can be shorter
                // than stockList.Count.
                if (json == null) {
                    continue;
                }
                dtoList.Add(CreateReceiveBoxDto(json));
            }
        }
        
        return dtoList;
    }
    private ReceiveBoxDto CreateReceiveBoxDto(VFJsonDictionary json)
    {
        ReceiveBoxDto receive = new ReceiveBoxDto();
        receive.StockId = json.GetInt(JsonKey.u_stock_id);
        receive.ItemType = json.GetInt(JsonKey.item_type);
        // The code appends .png only when the name does not already contain it, so "icon" becomes
        // "icon.png" and "icon.png" is unchanged. Contains matches anywhere in the name, so
        // "a.png.bak" is also left as it is.
        receive.Icon = new DlTexture(json.GetString(JsonKey.icon_image_filename).Contains(".png")? json.GetString(JsonKey.icon_image_filename):json.GetString(JsonKey.icon_image_filename)+".png");
        receive.Body = new VFMessage(json.GetString(JsonKey.body));
        receive.Subject = new VFMessage(json.GetString(JsonKey.subject));
        // The end date is kept as display text and is not parsed.
        receive.ReceiveEndDate = new VFMessage(json.GetString(JsonKey.receive_end_date));
        return receive;
    }
    
    private enum JsonKey {
        stock_list,
        u_stock_id,
        item_type,
        coin_count,
        ticket_count,
        stock_receivable_count,
        subject,
        body,
        icon_image_filename,
        receive_end_date,
        del_button_enabled,
    }
}
