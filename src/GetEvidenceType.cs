/// <summary>
/// What the evidence get effect does with the picture.
/// </summary>
public enum GetEvidenceType
{
	Nothing,
	ScreenShot,
	SaveImage,
}
