/*
 * Points the shared AbstractStoryDao parsing at WebCgi.SelectStoryStart. GetResult adds nothing of
 * its own and returns the base result.
 */
using System;

using LANNEZO.Core;

public class SelectStoryStartDao : AbstractStoryDao {
    public SelectStoryStartDao(Action<bool> callback) : base(callback)
    {
    }
    protected override IVFCgi Cgi {
        get { return WebCgi.SelectStoryStart; }
    }
    protected override bool GetResult (VFJsonDictionary result)
    {
        return base.GetResult(result);
    }
}
