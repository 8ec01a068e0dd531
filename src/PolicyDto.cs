/// <summary>
/// Holds policy text together with a float policy version value.
/// </summary>
public class PolicyDto
{
	public string PolicyText { get; set; }
	public float TmpPolicyVersion { get; set; }
}
