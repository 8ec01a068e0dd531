/*
 * Switches the season through the SwitchSeason endpoint and reports the result flag, with false as
 * the fallback; an optional error delegate goes straight to the base class.
 */
using System;
using LANNEZO.Core;

/// シーズンを切り替える
public class SwitchSeasonDao : AbstractVFHttpConnectDicDao<bool>
{
    private enum JsonKey
    {
        result, // シーズン切り替えの結果
    }

    public SwitchSeasonDao(Action<bool> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null) : base(callback, errorDelegate)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.SwitchSeason; }
    }

    protected override bool GetResult(VFJsonDictionary result)
    {
        return result.GetBool(JsonKey.result, false);
    }
}
