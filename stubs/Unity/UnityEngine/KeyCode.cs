// Stand-in for UnityEngine.KeyCode: the keys the code asks about.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		Menu = 319
	}
}
