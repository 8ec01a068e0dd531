// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// Play state: manual, fast forward or auto forward.
	/// </summary>
	public enum PlaySetting
	{
		NORMAL,
		FAST_FORWARD,
		AUTO_FORWARD,
	}
}
