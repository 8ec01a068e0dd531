/// <summary>
/// Registration steps named by their number, on the UStatusRegStep scale. From step 226 on the
/// opening movie is no longer shown at start.
/// </summary>
public static class RegistrationStep
{
	public const UStatusRegStep Regist_Step226 = (UStatusRegStep)226;
}
