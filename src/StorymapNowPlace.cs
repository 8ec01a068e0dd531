/// <summary>
/// Which story map screen is showing; the value is now_place.
/// </summary>
public enum StorymapNowPlace
{
	Summary = 1,
	Chapter = 2,
}
