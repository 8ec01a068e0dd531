/// <summary>
/// Where a flick banner leads; the value is link_type.
/// </summary>
public enum TransitType
{
	WebView = 1,
	Appli = 2,
}
