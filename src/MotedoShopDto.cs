/*
 * Holds one shop entry pairing a coin count with a MotedoNumber, plus name, caption, icon and
 * purchase flag, in unchecked auto-properties.
 */
using System;
using LANNEZO.Core;

public class MotedoShopDto
{
    ///<summary>コンストラクタ</summary>
    public MotedoShopDto() { }

    /// <summary>
    /// Plain int that stays zero until it is set.
    /// </summary>
    public int MotedoRateId
    {
        get;
        set;
    }
    public int CoinNumber
    {
        get;
        set;
    }
    public int MotedoNumber
    {
        get;
        set;
    }
    public String Name
    {
        get;
        set;
    }
    public String Caption
    {
        get;
        set;
    }
    public IVFTexture Icon
    {
        get;
        set;
    }
    public bool IsPurchase
    {
        get;
        set;
    }
}
