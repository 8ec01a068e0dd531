/*
 * Calls the incentive campaign activation endpoint with both indicator flags off and produces a
 * bool result.
 */
using System;

public class IncentiveCampaignActivationDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<bool>
{
    public IncentiveCampaignActivationDao(Action<bool> callback)
        : base(callback, null)
    { }

    protected override bool IsShowIndicator
    {
        get
        {
            return false;
        }
    }

    protected override bool IsHideIndicator
    {
        get
        {
            return false;
        }
    }

    protected override LANNEZO.Core.IVFCgi Cgi
    {
        get
        {
            return WebCgi.IncentiveCampaignActivation;
        }
    }

    private enum JsonKey
    {
        contents_id,
        conversion_point_id,
    }

    /// <summary>
    /// The response body is not read; this method always returns true.
    /// </summary>
    protected override bool GetResult(LANNEZO.Core.VFJsonDictionary result)
    {
        return true;
    }
}
