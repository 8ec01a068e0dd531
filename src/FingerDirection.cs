/// <summary>
/// Direction the tutorial finger points to.
/// </summary>
public enum FingerDirection
{
	TopLeft,
	Right,
	Bottom,
	BottomLeft,
	BottomRight,
}
