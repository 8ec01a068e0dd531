/// <summary>
/// Registration steps named by their number. From step 226 on the prologue movie has been seen.
/// </summary>
public static class RegistrationStep
{
	public const UStatusRegStep Regist_Step226 = (UStatusRegStep)226;
}
