/*
 * Fetches the policy from WebCgi.Policy and copies its text and float version into a new
 * PolicyDto. There is no empty-response check, so this method never returns null.
 */
using System;
using LANNEZO.Core;

public class PolicyDao : AbstractVFHttpConnectDicDao<PolicyDto>
{
    public PolicyDao(Action<PolicyDto> callback) : base(callback)
    {
    }
    protected override IVFCgi Cgi
    {
        get
        {
            return WebCgi.Policy;
        }
    }
    protected override PolicyDto GetResult(VFJsonDictionary result)
    {
        PolicyDto dto = new PolicyDto();
        dto.PolicyText = result.GetString(JsonKey.policy_text);
        dto.TmpPolicyVersion = result.GetFloat(JsonKey.policy_version);
        return dto;
    }
    enum JsonKey {
        policy_text,
        policy_version,
    }
}
