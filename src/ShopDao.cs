/*
 * Calls WebCgi.Shop and copies the beginner ticket-set and coin-set attention flags into
 * SessionManager.Shop. The bool result only reports whether a non-empty response arrived.
 */
using LANNEZO.Core;

/// <summary>
/// ショップデータアクセスオブジェクト
/// </summary>
public class ShopDao : AbstractVFHttpConnectDicDao<bool>
{
    public ShopDao(System.Action<bool> callback) : base(callback)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.Shop; }
    }

    protected override bool GetResult(VFJsonDictionary result)
    {
        // On an empty response the session flags keep their previous values.
        if (result == null || result.Count == 0) return false;

        SessionManager.Shop.IsBegginerTicketSetAttention = result.GetBool(JsonKey.beginner_ticket_set_attention_flag, false);
        SessionManager.Shop.IsBegginerCoinSetAttention = result.GetBool(JsonKey.beginner_coin_set_attention_flag, false);
        
        return true;
    }

    private enum JsonKey
    {
        beginner_ticket_set_attention_flag,
        beginner_coin_set_attention_flag,
    }
}
