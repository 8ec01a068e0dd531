/*
 * Calls the incentive conversion point endpoint with the base class's indicator behaviour left
 * unchanged, and returns true without reading the response.
 */
using System;

public class IncentiveConversionDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<bool>
{
    public IncentiveConversionDao(Action<bool> callback)
        : base(callback, null)
    { }

    protected override LANNEZO.Core.IVFCgi Cgi
    {
        get
        {
            return WebCgi.IncentiveConversionPoint;
        }
    }

    private enum JsonKey
    {
        contents_id,
        conversion_point_id,
    }

    protected override bool GetResult(LANNEZO.Core.VFJsonDictionary result)
    {
        return true;
    }
}
