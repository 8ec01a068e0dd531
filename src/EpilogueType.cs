/// <summary>
/// Epilogue kind; the value is epilogue_type.
/// </summary>
public enum EpilogueType
{
	TrueEnd = 1,
	LoveEnd = 2,
	SecretEnd = 3,
	DameoEnd = 4,
}
