/// <summary>
/// Registration step after which the story chat may be closed, on the UStatusRegStep scale.
/// </summary>
public static class RegStepType
{
	public const UStatusRegStep FIN = (UStatusRegStep)135;
}
