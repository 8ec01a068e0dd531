/*
 * Calls WebCgi.OtokoZukanNewMark and reduces the response to the new_flag_update_result flag. An
 * empty response gives false, which cannot be told apart from a false flag.
 */
using UnityEngine;

using LANNEZO.Core;

public class OtokoZukanNewMarkDao : AbstractVFHttpConnectDicDao<bool> {
    
    public OtokoZukanNewMarkDao(System.Action<bool> callback) : base(callback) {
    }
    
    protected override IVFCgi Cgi {
        get { return WebCgi.OtokoZukanNewMark; }
    }
    
    protected override bool GetResult (VFJsonDictionary result)
    {
        if (result.Count == 0) {
            return false;
        }

        return result.GetBool(JsonKey.new_flag_update_result);
    }
    
    enum JsonKey {
        new_flag_update_result,
    }
}
