/*
 * Holds one coin item's values in auto-properties with no logic or validation, so nulls and any
 * int are accepted.
 */
using LANNEZO.Core;

public class CoinItemDto
{
    ///<summary>コンストラクタ</summary>
    public CoinItemDto() { }

    public string ProductId
    {
        get;
        set;
    }
    public bool IsPurchase
    {
        get;
        set;
    }
    /// <summary>
    /// IVFTexture comes from LANNEZO.Core, which the using directive imports.
    /// </summary>
    public IVFTexture Icon
    {
        get;
        set;
    }
    public int CoinNumber
    {
        get;
        set;
    }
    public string CoinRateName
    {
        get;
        set;
    }
    public int Price
    {
        get;
        set;
    }
    public string Caption
    {
        get;
        set;
    }
    public string AnalyticsToken
    {
        get;set;
    }

}
